namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
  /// <summary>
  /// Query type of a clause to the query, supported by Aldevel
  /// </summary>
  public enum QueryExpressionType
  {
    /// <summary>
    /// Basic query
    /// </summary>
    Basic,
    /// <summary>
    /// Advanced select query
    /// </summary>
    Advanced,
    /// <summary>
    /// Constant boosting query
    /// </summary>
    Constant,
    /// <summary>
    /// Hidden query
    /// </summary>
    Hidden
  }
}
