/*
 * Builds the user context model on page load from the shared base configuration, the current
 * tracker, a string dictionary JavaScript writer and a user context builder.
 */
using System;
using Aldevel.Analytics;
using Aldevel.UI.Mvc.Models;
using Aldevel.UI.Mvc.Models.Resolvers;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelUserContext : AldevelComponent<IUserContextModel>
    {
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            // The tracker is fetched once per load through TrackerProvider.GetTracker.
            Model = new UserContextModel(GetBaseModelConfiguration(), TrackerProvider.GetTracker(), new DictionaryJavascriptWriter<string, string>(), new UserContextBuilder());
        }
    }
}
