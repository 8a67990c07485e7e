/*
 * Sitecore versions recognized; NotSupported is zero, so default values fall there.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
  public enum SitecoreSupportedVersion
  {
    NotSupported = 0,
    Version53,
    Version60,
    Version71
  }
}
