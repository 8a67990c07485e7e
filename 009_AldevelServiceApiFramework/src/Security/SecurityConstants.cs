/*
 * Role name for configuration administrators, in domain-backslash-name form with the backslash
 * escaped.
 */
namespace Aldevel.Service.Api.Framework.Security
{
  public static class SecurityConstants
  {
    public const string ALDEVEL_CONFIG_ADMIN_ROLE_NAME = "sitecore\\Aldevel Configuration Admin";
  }
}
