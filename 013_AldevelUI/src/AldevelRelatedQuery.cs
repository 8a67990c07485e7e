/*
 * Creates the related query model on page load. It derives a search-specific base configuration
 * from the shared one and SitecoreHelper, then wraps it in search and related-query
 * configurations.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.UI.Mvc.Models;
using Aldevel.UI.Mvc.Models.Recommendations;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelRelatedQuery : AldevelComponent<IRelatedQueryModel>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // The factory takes the freshly built base configuration together with SitecoreHelper.
            var baseModelConfig = new SearchBaseModelConfigurationFactory().CreateBaseModelConfiguration(GetBaseModelConfiguration(), SitecoreHelper);

            Model = new RelatedQueryModel(new RelatedQueryModelConfiguration(new SearchModelConfiguration(baseModelConfig)));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
