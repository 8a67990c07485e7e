using System;

namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
  /// <summary>
  /// Standard boolean operators found in Aldevel.
  /// </summary>
  /// <remarks>
  /// This enum will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This enum will be removed in version 5 of Aldevel for Sitecore.")]
  public enum AldevelOperatorEnum
  {
    /// <summary>
    /// A NOT operator.
    /// </summary>
    Not,

    /// <summary>
    /// An AND operator.
    /// </summary>
    And,

    /// <summary>
    /// An OR operator.
    /// </summary>
    Or
  }
}
