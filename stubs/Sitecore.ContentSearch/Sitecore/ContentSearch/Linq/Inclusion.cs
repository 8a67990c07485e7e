// Stand-in for the host's Sitecore.ContentSearch.Linq.Inclusion: which ends of a range are part of it.
namespace Sitecore.ContentSearch.Linq
{
  public enum Inclusion
  {
    None,
    Start,
    End,
    Both
  }
}
