/*
 * Resolves a role wrapper from a role name.
 */
namespace Aldevel.Framework.Security
{
  public interface IRoleFactory
  {
    IRole FromName(string p_RoleName);
  }
}
