/*
 * Placeholder section model contract: the placeholder key, whether one is set, and visible text.
 */
namespace Aldevel.UI.Components.Models.Sections
{
  public interface IPlaceholderSectionModel : IBaseComponentModel
  {
    #region Properties

    string PlaceholderKey { get; }

    bool HasPlaceholderKey { get; }
    string VisibleText { get; }

    #endregion Properties
  }
}
