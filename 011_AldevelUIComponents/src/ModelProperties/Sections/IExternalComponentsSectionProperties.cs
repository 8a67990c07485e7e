/*
 * Exposes the ID of a search interface for an external components section.
 */
namespace Aldevel.UI.Components.ModelProperties.Sections
{
  public interface IExternalComponentsSectionProperties
  {
    #region Properties

    string SearchInterfaceId { get; }

    #endregion Properties
  }
}
