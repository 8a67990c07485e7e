using Aldevel.Framework.CNL;
using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Used to Sort by a specified field
  /// </summary>
  [Serializable]
  public class FieldSortBy : AbstractSortBy
  {
    #region Properties

    /// <summary>
    /// Gets the name of the field.
    /// </summary>
    /// <value>
    /// The name of the field.
    /// </value>
    public string FieldName { get; private set; }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldSortBy"/> class.
    /// </summary>
    /// <param name="p_FieldName">Name of the p_ field.</param>
    /// <param name="p_Ascending">if set to <c>true</c> [p_ ascending].</param>
    public FieldSortBy(string p_FieldName, bool p_Ascending)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);

      FieldName = p_FieldName;
      SortType = p_Ascending ? SortByTypes.FieldAscending : SortByTypes.FieldDescending;
    }

    #endregion Constructors
  }
}
