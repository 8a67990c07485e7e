using Aldevel.Framework.Security;
using Aldevel.Search.Api.Proxy;

namespace Aldevel.SearchProvider.Rest
{
  /// <summary>
  /// The generic form of all identity converters. Must implement two-way conversion.
  /// </summary>
  public interface IIdentityConverter
  {
    /// <summary>
    /// Converts a <see cref="UserID"/> into an Identity.
    /// </summary>
    /// <param name="p_UserId">The user ID to convert.</param>
    /// <returns>The converted identity.</returns>
    Identity ConvertToIdentity(UserID p_UserId);

    /// <summary>
    /// Converts an Identity into a <see cref="UserID"/>.
    /// </summary>
    /// <param name="p_Identity">The identity to convert.</param>
    /// <returns>The converted user ID.</returns>
    UserID ConvertToUserId(Identity p_Identity);
  }
}
