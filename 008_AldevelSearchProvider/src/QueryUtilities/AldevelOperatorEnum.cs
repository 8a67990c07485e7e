/*
 * Logical operators for query terms: Not, And and Or.
 */
namespace Aldevel.SearchProvider.QueryUtilities
{
  public enum AldevelOperatorEnum
  {
    Not,
    And,
    Or
  }
}
