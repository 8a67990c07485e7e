/*
 * Exposes a user's profile data, limited here to the email address.
 */
namespace Aldevel.Framework.Security
{
  public interface IUserProfile
  {
    string Email { get; }
  }
}
