using System.Net;

namespace Aldevel.SearchProvider.FormsAuthentication
{
  /// <summary>
  /// Interface of the Authentication Service.
  /// </summary>
  public interface IFormsAuthenticator
  {
    /// <summary>
    /// Holds the sign-in cookies; read it after Authenticate so later requests are sent signed in.
    /// </summary>
    CookieContainer Cookies { get; }

    void Authenticate();
  }
}
