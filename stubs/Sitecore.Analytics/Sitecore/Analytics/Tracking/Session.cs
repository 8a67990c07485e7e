// Stand-in for the host's Sitecore.Analytics.Tracking.Session: the visitor's session, holding its contact and current interaction.
namespace Sitecore.Analytics.Tracking
{
  public class Session
  {
    public Session(Contact contact)
    {
      Contact = contact;
    }

    public Contact Contact { get; }

    public CurrentInteraction Interaction { get; } = new CurrentInteraction();
  }
}
