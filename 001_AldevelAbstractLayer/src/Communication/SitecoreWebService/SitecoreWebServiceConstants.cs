/*
 * Holds the assembly name and full type name of the Sitecore binary data fetcher.
 */
namespace Aldevel.AbstractLayer.Communication.SitecoreWebService
{
  public static class SitecoreWebServiceConstants
  {
    #region Sitecore Binary Data Fetcher constants

    public const string SITECORE_BINARY_DATA_FETCHER_ASSEMBLY_NAME = "Aldevel.Connectors.Queue.SitecoreBinaryDataFetcher";

    /// <summary>
    /// The type name is built by appending ".SitecoreBinaryDataFetcher" to the assembly name
    /// constant, so changing that constant changes both values.
    /// </summary>
    public const string SITECORE_BINARY_DATA_FETCHER_TYPE_NAME = SITECORE_BINARY_DATA_FETCHER_ASSEMBLY_NAME + ".SitecoreBinaryDataFetcher";

    #endregion
  }
}
