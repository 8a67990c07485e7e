using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Operation performed on the value of a Computed Field.
  /// </summary>
  [Serializable]
  public enum ComputedFieldOperation
  {
    /// <summary>
    /// Values are explicit; keep them fixed, since the type is serializable.
    /// </summary>
    Sum = 0,
    Average = 1,
    Minimum = 2,
    Maximum = 3
  }
}
