/*
 * Contract supplying the CDN URI as a string.
 */
namespace Aldevel.UI.Components.Internal
{
  public interface IAldevelForSitecoreSearchUiCdnFetcher
  {
    #region Methods

    string GetCdnUri();

    #endregion Methods
  }
}
