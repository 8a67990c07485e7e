namespace Aldevel.UI
{
  /// <summary>
  /// Provide a factory class to the "Labels" class and act as a bridge between Sitecore and SearchProviderAldevel.
  /// </summary>
  [System.Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public static class LocalizedStringFetcherFactory
  {
    /// <summary>
    /// Created once per application domain and shared by every caller of GetDefault.
    /// SitecoreLocalizedStringFetcher has no fields of its own.
    /// </summary>
    private static ILocalizedStringFetcher s_Labels = new SitecoreLocalizedStringFetcher();

    /// <summary>
    /// Get the default fetcher. It will return an instance of SitecoreLocalizedStringFetcher
    /// as the default fetcher when using the Aldevel for Sitecore connector.
    /// </summary>
    public static ILocalizedStringFetcher GetDefault()
    {
      return s_Labels;
    }
  }
}
