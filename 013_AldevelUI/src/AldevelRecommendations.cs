/*
 * Builds the recommendations model for the obsolete control on page load. It wraps SitecoreHelper,
 * a new expression builder factory and the shared base configuration in a
 * RecommendationsModelConfiguration.
 */
using System;
using System.Reflection;
using Aldevel.UI.Expressions;
using Aldevel.UI.Mvc.Models.Recommendations;
using Aldevel.Framework.Log;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelRecommendations : AldevelComponent<IRecommendationsModel>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // GetBaseModelConfiguration creates a new set of dependencies for this call.
            this.Model = new RecommendationsModel(new RecommendationsModelConfiguration(SitecoreHelper, new ExpressionBuilderFactory(), GetBaseModelConfiguration()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
