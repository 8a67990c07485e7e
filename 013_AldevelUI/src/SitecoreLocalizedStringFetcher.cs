using Sitecore.Globalization;

namespace Aldevel.UI
{
  /// <summary>
  /// Fetch strings using Sitecore's translate API.
  /// </summary>
  [System.Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public class SitecoreLocalizedStringFetcher : ILocalizedStringFetcher
  {
    /// <summary>
    /// Fetches the translated text of the provided key.
    /// </summary>
    /// <param name="p_Key">The key of the resource to fetch.</param>
    public string this[ string p_Key ]
    {
      // Each read calls Translate.Text, which resolves the key in the current Sitecore context
      // language; nothing is cached.
      get { return Translate.Text( p_Key ); }
    }
  }
}
