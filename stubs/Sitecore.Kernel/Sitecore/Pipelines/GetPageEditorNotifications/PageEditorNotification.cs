// Stand-in for the host's Sitecore.Pipelines.GetPageEditorNotifications.PageEditorNotification: a message shown above a page in the page editor.
namespace Sitecore.Pipelines.GetPageEditorNotifications
{
    public class PageEditorNotification
    {
        public PageEditorNotification(string description, PageEditorNotificationType type)
        {
            Description = description;
            Type = type;
        }

        public string Description { get; }

        public PageEditorNotificationType Type { get; }
    }
}
