// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.ComparisonType: the comparison a field query makes.
namespace Sitecore.ContentSearch.Linq.Common
{
  public enum ComparisonType
  {
    Equal, NotEqual, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual, Like, IsNull, Contains, StartsWith, EndsWith
  }
}
