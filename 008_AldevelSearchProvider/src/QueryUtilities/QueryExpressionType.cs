/*
 * Kinds of query expression: basic, advanced, constant or hidden.
 */
namespace Aldevel.SearchProvider.QueryUtilities
{
  public enum QueryExpressionType
  {
    Basic,
    Advanced,
    Constant,
    Hidden
  }
}
