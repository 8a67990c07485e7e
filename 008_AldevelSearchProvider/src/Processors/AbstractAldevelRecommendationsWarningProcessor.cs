/*
 * Adds license messages to content-editor warnings and page-editor notifications when an item's
 * layout holds a rendering that looks like the recommendations component. Both public entry points
 * run the same check: the item is non-null, its layout field is non-empty, and at least one
 * rendering's parameters contain Title, RecommendationsPipeline and NumberOfRecommendations. The
 * injected license manager then picks the message: a feature that is not configured gets the "not
 * configured" text, and otherwise a feature that is not enabled gets the "invalid" text. Each
 * argument type has its own overloads for adding the message.
 */
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Pipelines;

namespace Aldevel.SearchProvider.Processors
{
    public abstract class AbstractAldevelRecommendationsWarningProcessor
    {
        #region Constructors

        /// <summary>
        /// Set once in the constructor and only read afterwards, by the two license checks.
        /// </summary>
        private readonly ILicenseManager m_LicenseManager;

        /// <summary>
        /// Uses the shared singleton license manager, so the parameterless form depends on that
        /// singleton being available.
        /// </summary>
        protected AbstractAldevelRecommendationsWarningProcessor() : this(LicenseManagerSingleton.LicenseManager)
        {
        }

        protected AbstractAldevelRecommendationsWarningProcessor(ILicenseManager p_LicenseManager)
        {
            // Rejects a null manager here, so the license checks can call it without testing for
            // null.
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            m_LicenseManager = p_LicenseManager;
        }
        #endregion
        #region PUBLIC METHOD

        public void ProcessContentEditorWarnings(IGetContentEditorWarningsArgs p_Args)
        {
            s_Logger.TraceEntering("ProcessContentEditorWarnings");
            Precondition.NotNull(p_Args, () => p_Args);

            var item = p_Args.Item;
            if (ValidateItemContainsRecommendationsComponent(item))
            {
                // The order matters: "not configured" takes precedence, and the enabled check runs
                // only once the feature is configured, so an item gets at most one license
                // message.
                if (LicenseIsNotConfigured())
                {

                    AddRecommendationsLicenseNotConfigured(p_Args);
                }
                else
                {
                    if (LicenseIsInvalid())
                    {
                        AddRecommendationsInvalidLicense(p_Args);
                    }
                }
            }
            s_Logger.TraceExiting("ProcessContentEditorWarnings");
        }

        /// <summary>
        /// Follows the same decision path as the content editor method, but the results differ:
        /// "not configured" is added as a warning and "invalid" as an error.
        /// </summary>
        public void ProcessPageEditorNotifications(IGetPageEditorNotificationsArgs p_Args)
        {
            s_Logger.TraceEntering("ProcessPageEditorNotifications");
            Precondition.NotNull(p_Args, () => p_Args);

            var item = p_Args.Item;
            if (ValidateItemContainsRecommendationsComponent(item))
            {
                if (LicenseIsNotConfigured())
                {

                    AddRecommendationsLicenseNotConfigured(p_Args);
                }
                else
                {
                    if (LicenseIsInvalid())
                    {
                        AddRecommendationsInvalidLicense(p_Args);
                    }
                }
            }
            s_Logger.TraceExiting("ProcessPageEditorNotifications");
        }
        #endregion
        #region PRIVATE METHODS
        /// <summary>
        /// True when the Recommendations feature is not enabled in the license.
        /// </summary>
        private bool LicenseIsInvalid()
        {
            return !m_LicenseManager.IsFeatureEnabled(LicenseFeature.Recommendations);
        }

        /// <summary>
        /// True when the license does not mention the Recommendations feature at all.
        /// </summary>
        private bool LicenseIsNotConfigured()
        {
            return !m_LicenseManager.IsFeatureConfigured(LicenseFeature.Recommendations);
        }
        private static bool ValidateItemContainsRecommendationsComponent(IItem p_Item)
        {
            // Short-circuit order: the null check guards the field read, and the cheaper
            // layout-field test runs before scanning the renderings.
            return p_Item != null && ItemHasLayout(p_Item) && ItemHasRecommendationsComponent(p_Item);
        }

        /// <summary>
        /// Tells whether the specific item has a layout.
        /// </summary>
        /// <param name="p_Item">An item.</param>
        /// <returns>True if the item has a layout field value (whether or not it is valid), false otherwise.</returns>
        private static bool ItemHasLayout(IItem p_Item)
        {
            // Any non-empty value counts, even one that cannot be parsed as a layout.
            return !string.IsNullOrEmpty(p_Item.GetFieldValue(SitecoreFieldsConstants.LayoutField));
        }

        /// <summary>
        /// Tells whether the specific item has the Recommendations rendering.
        /// </summary>
        /// <param name="p_Item">An item.</param>
        /// <returns>True if the item has a rendering, false otherwise.</returns>
        private static bool ItemHasRecommendationsComponent(IItem p_Item)
        { 
            // Matches on parameter keys rather than on a rendering identity, so any rendering
            // carrying the three keys counts as the component.
            return p_Item.Visualization.GetRenderings()
                        .Select(reference => reference.Settings.Parameters)
                        .Any(HasParametersMatchingRecommendationsComponent);
        }

        private static bool HasParametersMatchingRecommendationsComponent(IRenderingParameters p_Parameters)
        {
            // All three keys are required. A rendering with only Title and
            // NumberOfRecommendations, for example, does not match.
            return p_Parameters.Contains("Title") &&
                p_Parameters.Contains("RecommendationsPipeline") &&
                p_Parameters.Contains("NumberOfRecommendations");
        }

        #endregion
        #region PRIVATE METHODS - CONTENT EDITOR

        private const string LICENSE_NOT_CONFIGURED_MESSAGE = "The license does not specify if Aldevel ML Recommendations should be enabled. They might eventually be disabled. Contact your Aldevel Sales representative for more information.";
        /// <summary>
        /// Shared by both public methods to log when they are entered and exited.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private const string LICENSE_INVALID_MESSAGE = "The license does not allow the use of Aldevel ML Recommendations.";

        private void AddRecommendationsLicenseNotConfigured(IGetContentEditorWarningsArgs p_Args)
        {
            // The content editor receives the message together with an icon path. The page editor
            // overloads add plain text only.
            p_Args.Add(LICENSE_NOT_CONFIGURED_MESSAGE, "Office/32x32/stationery.png");
        }
        #endregion

        #region PRIVATE METHODS - PAGE EDITOR
        private void AddRecommendationsLicenseNotConfigured(IGetPageEditorNotificationsArgs p_Args)
        {
            p_Args.AddWarning(LICENSE_NOT_CONFIGURED_MESSAGE);
        }
        #endregion

        #region PRIVATE METHODS - CONTENT EDITOR

        private void AddRecommendationsInvalidLicense(IGetContentEditorWarningsArgs p_Args)
        {
            p_Args.Add(LICENSE_INVALID_MESSAGE, "Office/32x32/stationery.png");
        }
        #endregion

        #region PRIVATE METHODS - PAGE EDITOR

        private void AddRecommendationsInvalidLicense(IGetPageEditorNotificationsArgs p_Args)
        {
            // An invalid license appears in the page editor as an error, while an unconfigured
            // license appears only as a warning.
            p_Args.AddError(LICENSE_INVALID_MESSAGE);
        }
        #endregion
    }
}
