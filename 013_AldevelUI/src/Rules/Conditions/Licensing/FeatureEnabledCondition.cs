using System;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;


namespace Aldevel.UI.Rules.Conditions.Licensing
{
    /// <summary>
    /// Rule condition to test if a license feature in enabled.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FeatureEnabledCondition<T> : StringOperatorCondition<T>
        where T : RuleContext
    {
        /// <summary>
        /// Set once in whichever constructor runs, and never null afterwards.
        /// </summary>
        private readonly ILicenseManager m_LicenseManager;

        /// <summary>
        /// Get or sets the name of the license feature to test
        /// </summary>
        public string Feature { get; set; }

        /// <summary>
        /// GetCurrentMethod here returns the constructor that runs this initializer, so the logger
        /// is keyed on this class.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initialize a new instance of the <see cref="FeatureEnabledCondition{T}"/> instance
        /// </summary>
        public FeatureEnabledCondition()
        {
            // The parameterless constructor uses the process-wide license manager.
            m_LicenseManager = LicenseManagerSingleton.LicenseManager;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="FeatureEnabledCondition{T}"/> instance with a custom <see cref="ILicenseManager"/>.
        /// This is used for unit test.
        /// </summary>
        /// <param name="p_LicenseManager"></param>
        public FeatureEnabledCondition(ILicenseManager p_LicenseManager)
        {
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

            m_LicenseManager = p_LicenseManager;
        }

        /// <summary>
        /// Check if the license feature is enabled. The feature name is
        /// matched in a case-insensitive manner. An unknown feature is
        /// considered as disabled.
        /// </summary>
        /// <param name="p_RuleContext">The rule context</param>
        /// <returns>True if the condition succeed, false otherwise</returns>
        protected override bool Execute(T p_RuleContext)
        {
            m_Logger.TraceEntering("Execute");
            // The context is required, although the result depends only on Feature and the license
            // manager.
            Precondition.NotNull(p_RuleContext, () => p_RuleContext);

            // The result stays false unless the name parses and the manager reports the feature as
            // enabled.
            var result = false;

            LicenseFeature feature;
            // Matching ignores case. A null, empty or unknown name fails to parse. Enum.TryParse
            // also accepts a numeric string or comma-separated names, which reach IsFeatureEnabled
            // as they are.
            if (Enum.TryParse(Feature, true, out feature))
            {
                if (m_LicenseManager.IsFeatureEnabled(feature))
                {
                    result = true;
                }
            }
            else
            {
                // An unknown name is logged as an error on every evaluation and treated as
                // disabled.
                m_Logger.Error(string.Format("Trying to validate the feature {0} that doesn't exist. Feature will be considered as disabled.", Feature));
            }
            
            m_Logger.TraceExiting("Execute");
            return result;
        }
    }
}
