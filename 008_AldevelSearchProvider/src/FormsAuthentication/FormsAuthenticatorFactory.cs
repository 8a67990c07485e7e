/*
 * Builds a FormsAuthenticator for the given forms configuration and credentials, creating new
 * default request builder and state value extractor instances on each call.
 */
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Processors;

namespace Aldevel.SearchProvider.FormsAuthentication
{
  public class FormsAuthenticatorFactory : IFormsAuthenticatorFactory
  {
    #region IFormsAuthenticatorFactory Members

    public IFormsAuthenticator CreateFormsAuthenticator(FormsAuthConfiguration p_FormsAuthConfiguration, string p_Username, string p_Password)
    {
      return new FormsAuthenticator(new HttpRequestBuilder(), p_FormsAuthConfiguration, new StateValueExtractor(), p_Username, p_Password);
    }

    #endregion
  }
}
