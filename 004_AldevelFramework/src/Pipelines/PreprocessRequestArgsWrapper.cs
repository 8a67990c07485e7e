/*
 * Exposes the raw URL and posted form collection of the request behind a Sitecore
 * preprocessRequest pipeline's args.
 */
using System.Collections.Specialized;
using Aldevel.Framework.CNL;
using PreprocessRequestArgs = Sitecore.Pipelines.PreprocessRequest.PreprocessRequestArgs;

namespace Aldevel.Framework.Pipelines
{
  public class PreprocessRequestArgsWrapper : IPreprocessRequestArgs
  {
    private readonly PreprocessRequestArgs m_SitecorePreprocessRequestArgs;

    public string RequestRawUrl
    {
      get
      {
        // RawUrl includes the query string as sent. Both properties read the args' HttpContext on
        // every access.
        return m_SitecorePreprocessRequestArgs.Context.Request.RawUrl;
      }
    }

    public NameValueCollection RequestForm
    {
      get
      {
        return m_SitecorePreprocessRequestArgs.Context.Request.Form;
      }
    }

    public PreprocessRequestArgsWrapper(PreprocessRequestArgs p_PreprocessRequestArgs)
    {
      Precondition.NotNull(p_PreprocessRequestArgs, () => p_PreprocessRequestArgs);

      m_SitecorePreprocessRequestArgs = p_PreprocessRequestArgs;
    }
  }
}
