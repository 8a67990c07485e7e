/*
 * Builds a user wrapper from a user name and an authentication flag.
 */
namespace Aldevel.Framework.Security
{
  public interface IUserFactory
  {
    IUser FromName(string p_UserName, bool p_IsAuthenticated);
  }
}
