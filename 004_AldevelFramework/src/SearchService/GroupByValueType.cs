using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// The type for the GroupBy desired values.
  /// </summary>
  [System.Serializable]
  public enum GroupByValueType
  {
    /// <summary>
    /// The GroupBy value is a standard type. (ie. System.String, System.Long, System.DateTime)
    /// </summary>
    Standard = 0,

    /// <summary>
    /// The GroupBy value is a desired type.
    /// </summary>
    Desired = 1
  }
}
