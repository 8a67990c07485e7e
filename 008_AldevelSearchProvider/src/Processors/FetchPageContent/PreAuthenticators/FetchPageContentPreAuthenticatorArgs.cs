/*
 * Pipeline arguments that carry the outgoing HTTP request to pre-authenticator processors, which
 * modify it in place; the request is required and is set only at construction.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;
using Sitecore.Pipelines;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PreAuthenticators
{
  public class FetchPageContentPreAuthenticatorArgs : PipelineArgs
  {
    public IHttpWebRequest Request { get; private set; }

    public FetchPageContentPreAuthenticatorArgs(IHttpWebRequest p_HttpWebRequest)
    {
      Precondition.NotNull(p_HttpWebRequest, () => p_HttpWebRequest);

      Request = p_HttpWebRequest;
    }
  }
}
