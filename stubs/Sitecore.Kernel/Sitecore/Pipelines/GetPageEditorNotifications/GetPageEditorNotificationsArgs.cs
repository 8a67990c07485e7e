// Stand-in for the host's Sitecore.Pipelines.GetPageEditorNotifications.GetPageEditorNotificationsArgs: the page's item and the notifications gathered for it.
using System.Collections.Generic;
using Sitecore.Data.Items;

namespace Sitecore.Pipelines.GetPageEditorNotifications
{
    public class GetPageEditorNotificationsArgs : PipelineArgs
    {
        public Item ContextItem { get; set; }

        public List<PageEditorNotification> Notifications { get; } = new List<PageEditorNotification>();
    }
}
