/*
 * Creates an IUserSwitcher for a user name and an authentication flag.
 */
namespace Aldevel.Framework.Security
{
  public interface IUserSwitcherFactory
  {
    IUserSwitcher CreateUserContextSwitcher(string p_Username, bool p_IsAuthenticated);
  }
}
