using System.Web.UI;
using Aldevel.Framework.CNL;
using Sitecore.Pipelines;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Wrapper class around Sitecore.Web.UI.Sheer.ClientPage
  /// </summary>
  public class ClientPageWrapper : IClientPage
  {
    private readonly ClientPage m_ClientPage;

    /// <summary>
    /// Returns the Sitecore.Web.UI.Sheer.ClientPage.IsEvent value of the wrapped class.
    /// </summary>
    public bool IsEvent
    {
      get
      {
        return m_ClientPage.IsEvent;
      }
    }

    /// <summary>
    /// Returns the Sitecore.Web.UI.Sheer.ClientPage.ClientResponse value of the wrapped class wrapped into an IClientResponse object
    /// </summary>
    public IClientResponse ClientResponse
    {
      get
      {
        // A new wrapper is built on each read, so two reads never return the same object.
        return new ClientResponseWrapper(m_ClientPage.ClientResponse);
      }
    }

    /// <summary>
    /// Instantiates a wrapper object for the given Sitecore.Web.UI.Sheer.ClientPage
    /// </summary>
    /// <param name="p_ClientPage">Object to be wrapped</param>
    public ClientPageWrapper(ClientPage p_ClientPage)
    {
      Precondition.NotNull(p_ClientPage, () => p_ClientPage);

      m_ClientPage = p_ClientPage;
    }

    /// <summary>
    /// Invokes the Sitecore.Web.UI.Sheer.ClientPage.Start method on the wrapped object
    /// </summary>
    public Pipeline Start(string p_PipelineName, ClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotEmpty(p_PipelineName, () => p_PipelineName);

      // The pipeline name must be non-empty and the args non-null before Sitecore is called.
      return m_ClientPage.Start(p_PipelineName, p_Args);
    }

    /// <summary>
    /// Calls the Sitecore.Web.UI.Sheer.ClientPage.Start method on the wrapped object
    /// </summary>
    public Pipeline Start(object p_Object, string p_MethodName, ClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Object, () => p_Object);
      Precondition.NotEmpty(p_MethodName, () => p_MethodName);
      Precondition.NotNull(p_Args, () => p_Args);

      return m_ClientPage.Start(p_Object, p_MethodName, p_Args);
    }

    /// <summary>
    /// Calls the Sitecore.Web.UI.Sheer.ClientPage.Start method on the wrapped object
    /// </summary>
    public Pipeline Start(object p_Object, string p_MethodName)
    {
      Precondition.NotNull(p_Object, () => p_Object);
      Precondition.NotEmpty(p_MethodName, () => p_MethodName);

      return m_ClientPage.Start(p_Object, p_MethodName);
    }

    /// <summary>
    /// Invokes the Sitecore.Web.UI.Sheer.ClientPage.FindControl method on the wrapped object
    /// </summary>
    public Control FindControl(string p_ControlId)
    {
      Precondition.NotEmpty(p_ControlId, () => p_ControlId);

      // The control ID must be non-empty; the lookup itself is left to ClientPage.FindControl.
      return m_ClientPage.FindControl(p_ControlId);
    }
  }
}
