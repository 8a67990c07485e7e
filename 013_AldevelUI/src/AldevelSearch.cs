/*
 * Builds the search model on page load. If building the configured model throws, the control falls
 * back to a parameterless SearchModel.
 */
using System;
using Aldevel.UI.Mvc.Models;
using Aldevel.Framework.Log;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelSearch : AldevelComponent<ISearchModel>
    {
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            try
            {
                var baseModelConfig = new SearchBaseModelConfigurationFactory().CreateBaseModelConfiguration(GetBaseModelConfiguration(), SitecoreHelper);

                Model = new SearchModel(new SearchModelConfiguration(baseModelConfig));
            }
            catch
            {
                Model = new SearchModel();
            }
        }
    }
}
