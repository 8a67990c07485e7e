using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider.FormsAuthentication
{
  /// <summary>
  /// Just a basic factory to produce FormsAuthenticators.
  /// </summary>
  public interface IFormsAuthenticatorFactory
  {
    /// <summary>
    /// Builds an authenticator for one set of forms sign-in settings and credentials.
    /// </summary>
    IFormsAuthenticator CreateFormsAuthenticator(FormsAuthConfiguration p_FormsAuthConfiguration, string p_Username, string p_Password);
  }
}
