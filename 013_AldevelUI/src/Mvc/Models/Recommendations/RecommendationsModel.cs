using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Items;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models.Resolvers;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Security;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
    /// <summary>
    /// Wrapper class for the Recommendations Sitecore rendering.
    /// </summary>
        [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class RecommendationsModel : BaseModel, IRecommendationsModel
    {
        #region Constants

        private const string INVALID_LICENSE_MESSAGE = "The license does not allow the use of the Aldevel ML Recommendations component.";
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Sitecore item ID of this model instance.
        /// </summary>
        public string SitecoreItemId
        {
            get
            {
                IItem rendering = BoundRendering.Item;
                // Falls back to the empty GUID when the rendering has no item.
                return rendering != null ? rendering.ID.Guid.ToString() : System.Guid.Empty.ToString();
            }
        }

        /// <summary>
        /// Gets the title of the recommendations.
        /// </summary>
        public string Title
        {
            get
            {
                return ParametersHelper.GetStringParam("Title");
            }
        }

        /// <summary>
        /// Gets the option specifying whether the rendering should not be displayed if it doesn't have any result.
        /// </summary>
        public bool HideIfNoResults
        {
            // Always false in the page editor, so editors still see the rendering when it has no
            // results.
            get { return !IsInPageEditor && ParametersHelper.GetBoolParam("HideIfNoResults"); }
        }

        /// <summary>
        /// Gets the value indicating whether the component will search for a SearchInterface up its hierarchy.
        /// </summary>
        public bool BindToSearchInterface
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the url for the recommendations rest access.
        /// </summary>
        public string RestUri
        {
            get { return ParametersHelper.GetStringParam("RecommendationsRestUri"); }
        }

        /// <summary>
        /// Gets the name of the recommendations pipeline.
        /// </summary>
        public string RecommendationsPipeline
        {
            // An empty pipeline name is returned when the license turns the feature off.
            get { return IsRecommendationsDisabled() ? "" : ParametersHelper.GetStringParam("RecommendationsPipeline"); }
        }

        /// <summary>
        /// Gets the number of recommendations that should be included in the server response.
        /// </summary>
        public int NumberOfRecommendations
        {
            get { return ParametersHelper.GetIntParam("NumberOfRecommendations"); }
        }

        /// <summary>
        /// Gets the default sort criteria type.
        /// </summary>
        public string DefaultSortType
        {
            get { return ParametersHelper.GetStringParam("DefaultSortType"); }
        }

        /// <summary>
        /// Gets the default sort criteria direction.
        /// </summary>
        public string DefaultSortDirection
        {
            get { return ParametersHelper.GetStringParam("DefaultSortDirection"); }
        }

        /// <summary>
        /// Gets the default sort criteria field.
        /// </summary>
        public string DefaultSortField
        {
            get
            {
                string defaultSortField = ParametersHelper.GetStringParam("DefaultSortField");
                // The resolver may turn the raw parameter into the actual field name for the
                // current context.
                return m_DefaultSortResolver.GetDefaultSortField(defaultSortField, SitecoreContext);
            }
        }

        /// <summary>
        /// Gets the filter expression
        /// </summary>
        public string FilterExpression
        {
            get
            {
                // Returns an empty expression when no index or search context is available for the
                // rendering item.
                ISearchIndex currentIndex = m_SitecoreHelper.GetSearchIndex(BoundRendering.Item.ToIndexable());
                IProviderSearchContext context = currentIndex?.CreateSearchContext(SearchSecurityOptions.EnableSecurityCheck);
                string filterExpression = "";

                using (context)
                {
                    if (context != null)
                    {
                        var filterExpressionBuilder = m_ExpressionBuilderFactory.CreateFilterExpressionBuilder(context, RulesHelper);
                        filterExpressionBuilder.AddFilterRules(FilterRules);
                        filterExpression = filterExpressionBuilder.BuildExpression();
                    }
                }

                return filterExpression;
            }
        }
        #endregion

        #region Private members

        private IDefaultSortResolver m_DefaultSortResolver;
        private ISitecoreHelper m_SitecoreHelper;
        private IExpressionBuilderFactory m_ExpressionBuilderFactory;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RecommendationsModel"/> class.
        /// </summary>
        public RecommendationsModel()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="RecommendationsModel"/> class.
        /// </summary>
        /// <param name="p_Configuration">The configuration.</param>
        public RecommendationsModel(RecommendationsModelConfiguration p_Configuration) : base (p_Configuration.BaseModelConfiguration)
        {
            // This constructor takes its dependencies from the configuration. InitializeHelpers
            // replaces them with default instances once a rendering is bound.
            m_DefaultSortResolver = new DefaultSortResolver(this);
            m_ExpressionBuilderFactory = p_Configuration.ExpressionBuilderFactory;
            m_SitecoreHelper = p_Configuration.SitecoreHelper;
        }

        #region Protected methods

        /// <summary>
        /// This method is responsible for initializing helpers.
        /// </summary>
        /// <param name="p_Rendering">The bound rendering.</param>
        /// <remarks>
        /// This method must be overriden to use other helpers than SitecoreHelper.
        /// </remarks>
        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            m_DefaultSortResolver = new DefaultSortResolver(this);
            m_ExpressionBuilderFactory = new ExpressionBuilderFactory();
            m_SitecoreHelper = new SitecoreHelper();
        }

        /// <summary>
        /// Validate this instance renderings and parameters so that autheors detect inavlid settings right away.
        /// </summary>
        /// <param name="p_ErrorReport">The error collector.</param>
        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);
            ValidateRecommendationsLicense(p_ErrorReport);
        }
        #endregion

        private void ValidateRecommendationsLicense(ErrorReport p_ErrorReport)
        {
            if (IsRecommendationsDisabled())
            {
                p_ErrorReport.AddError(INVALID_LICENSE_MESSAGE);
            }
        }

        private bool IsRecommendationsDisabled()
        {
            // Disabled only when the feature is configured but not enabled. With no license
            // setting for it, the feature counts as allowed.
            return LicenseManager.IsFeatureConfigured(SearchProvider.Licensing.LicenseFeature.Recommendations) && !LicenseManager.IsFeatureEnabled(SearchProvider.Licensing.LicenseFeature.Recommendations);
        }
    }
}
