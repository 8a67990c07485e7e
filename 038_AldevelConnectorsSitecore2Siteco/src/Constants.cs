/*
 * Holds a shared constant naming the default email security provider.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
  public static class Constants
  {
    public const string DEFAULT_EMAIL_SECURITY_PROVIDER_NAME = "Email Security Provider";
  }
}
