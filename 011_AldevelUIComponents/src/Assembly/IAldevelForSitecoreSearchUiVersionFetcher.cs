/*
 * Contract for supplying a default version string through GetDefaultVersion.
 */
namespace Aldevel.UI.Components.Assembly
{
  public interface IAldevelForSitecoreSearchUiVersionFetcher
  {
    #region Methods

    string GetDefaultVersion();

    #endregion Methods
  }
}
