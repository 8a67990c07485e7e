/*
 * Adapts Sheer ClientPipelineArgs to IClientPipelineArgs. Abort, result, postback state,
 * parameters and WaitForPostBack all forward to the wrapped args. Database is the exception: it
 * comes from the current Sitecore context through a context wrapper created per instance, not from
 * the args.
 */
using System.Collections.Specialized;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using ClientPipelineArgs = Sitecore.Web.UI.Sheer.ClientPipelineArgs;

namespace Aldevel.Framework.Pipelines
{
  public class ClientPipelineArgsWrapper : IClientPipelineArgs
  {
    private readonly ISitecoreContext m_Context = new SitecoreContextWrapper();

    private readonly ClientPipelineArgs m_Args;

    public void AbortPipeline()
    {
      m_Args.AbortPipeline();
    }

    public IDatabaseWrapper Database
    {
      get 
      {
        // Read on every access, so it gives the context database at call time rather than when the
        // wrapper was built.
        return m_Context.GetCurrentDatabase();
      }
    }

    public bool HasResult
    {
      get
      {
        return m_Args.HasResult;
      }
    }

    public bool IsPostBack
    {
      get
      {
        return m_Args.IsPostBack;
      }
    }

    public NameValueCollection Parameters
    {
      get
      {
        return m_Args.Parameters;
      }
    }

    public string Result
    {
      get
      {
        return m_Args.Result;
      }
    }

    public ClientPipelineArgsWrapper(ClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      m_Args = p_Args;
    }

    public void WaitForPostBack()
    {
      m_Args.WaitForPostBack();
    }
  }
}
