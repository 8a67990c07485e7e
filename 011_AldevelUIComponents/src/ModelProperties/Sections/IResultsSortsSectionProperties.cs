/*
 * Internal contract for a section with a settable switch for the sort dropdown.
 */
namespace Aldevel.UI.Components.ModelProperties.Sections
{
  internal interface IResultsSortsSectionProperties
  {
    #region Properties

    bool EnableSortDropdown
    {
      get;
      set;
    }

    #endregion Properties
  }
}
