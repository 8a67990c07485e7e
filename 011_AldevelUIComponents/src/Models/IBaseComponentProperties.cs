/*
 * Basic identifying and presentation values shared by components, plus whether a data source is
 * set.
 */
namespace Aldevel.UI.Components.Models
{
  public interface IBaseComponentProperties
  {
    #region Properties

    string Id { get; }
    string CssClass { get; }
    string PlaceholderId { get; }
    string ItemId { get; }
    bool HasDataSource { get; }

    #endregion Properties
  }
}
