/*
 * Converts between proxy UserID objects and Identity objects, copying the name and provider
 * unchanged. The type string is parsed case-insensitively into IdentityType on the way in, and
 * written back as the enum name on the way out.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using UserID = Aldevel.Search.Api.Proxy.UserID;

namespace Aldevel.SearchProvider.Rest
{
  public class IdentityConverter : IIdentityConverter
  {
    public Identity ConvertToIdentity(UserID p_UserId)
    {
      Precondition.NotNull(p_UserId, () => p_UserId);

      // Any unknown, empty or null type falls back to User instead of failing.
      if (!Enum.TryParse(p_UserId.Type, true, out IdentityType type))
      {
        type = IdentityType.User;
      }

      return new Identity
      {
        Name = p_UserId.Name,
        SecurityProviderName = p_UserId.Provider,
        Type = type
      };
    }

    public UserID ConvertToUserId(Identity p_Identity)
    {
      Precondition.NotNull(p_Identity, () => p_Identity);

      return new UserID
      {
        Name = p_Identity.Name,
        Provider = p_Identity.SecurityProviderName,
        Type = p_Identity.Type.ToString()
      };
    }
  }
}
