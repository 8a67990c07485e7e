// Stand-in for the host's contact event report schema: the columns of the events view.
namespace Sitecore.Cintel.Reporting.Contact.Event
{
  public static class Schema
  {
    public const string EventSubjectItemId = "EventSubjectItemId";

    public const string EventSubjectText = "EventSubjectText";
  }
}
