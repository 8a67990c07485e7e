/*
 * Creates the search box model when the obsolete control loads. It combines URL utilities, a
 * security disabler factory and a search configuration derived from the shared base configuration
 * and SitecoreHelper.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.UI.Mvc.Models;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Security;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelSearchbox : AldevelComponent<ISearchboxModel>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            var baseModelConfig = new SearchBaseModelConfigurationFactory().CreateBaseModelConfiguration(GetBaseModelConfiguration(), this.SitecoreHelper);

            // The search configuration wraps the derived base configuration, in the same way as
            // the search and related query controls.
            Model = new SearchboxModel(new SearchboxModelConfiguration(UrlUtilitiesProvider.GetInstance(), new SecurityDisablerFactory(), new SearchModelConfiguration(baseModelConfig)));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
