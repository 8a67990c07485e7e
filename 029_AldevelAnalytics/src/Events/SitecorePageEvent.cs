/*
 * Identifies a page event by an id string and a name, and converts implicitly to that name.
 */
namespace Aldevel.Analytics.Events
{
  public class SitecorePageEvent
  {
    public string Guid { get; set; }

    public string Name { get; set; }

    public static implicit operator string(SitecorePageEvent p_PageEvent)
    {
      return p_PageEvent.Name;
    }
  }
}
