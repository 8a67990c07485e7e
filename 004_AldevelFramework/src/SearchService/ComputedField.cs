using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// A Computes Field, used to perform calculations based on index fields when making a query
  /// </summary>
  [Serializable]
  public class ComputedField
  {
    /// <summary>
    /// Gets or sets the name of the field.
    /// </summary>
    /// <value>
    /// The name of the field.
    /// </value>
    public string FieldName { get; set; }

    /// <summary>
    /// Gets or sets the operation.
    /// </summary>
    /// <value>
    /// The operation.
    /// </value>
    public ComputedFieldOperation Operation { get; set; }
  }

  /// <summary>
  /// The Result for a computed field
  /// </summary>
  [Serializable]
  public class ComputedFieldResult
  {
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public double Value { get; set; }
  }
}
