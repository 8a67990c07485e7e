// Stand-in for the host's Sitecore.Pipelines.GetPageEditorNotifications.PageEditorNotificationType: how a page editor notification shows.
namespace Sitecore.Pipelines.GetPageEditorNotifications
{
    public enum PageEditorNotificationType
    {
        Information,
        Warning,
        Error
    }
}
