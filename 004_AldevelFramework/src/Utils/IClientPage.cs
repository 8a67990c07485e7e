using System.Web.UI;
using Sitecore.Pipelines;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.Framework.Utils
{
  // Interface around Sitecore.Web.UI.Page.ClientPage
  public interface IClientPage
  {
    //
    // Summary:
    //     Gets a value indicating whether this postponed action is an event of a user interface
    //     control.
    //
    // Returns:
    //     true if control implements Sitecore.Web.UI.HtmlControls.IControl; otherwise false.
    bool IsEvent { get; }

    // Summary:
    //     Gets the client response.
    //
    // Value:
    //     The client response.
    IClientResponse ClientResponse { get; }

    // Start a pipeline specified as a string.
    Pipeline Start(string p_PipelineName, ClientPipelineArgs p_Args);

    // Start a pipeline defined by an object and a method inside the object.
    Pipeline Start(object p_Object, string p_MethodName, ClientPipelineArgs p_Args);

    // Start a pipeline defined by an object and a method inside the object.
    Pipeline Start(object p_Object, string p_MethodName);

    // Find a control by string comparison.
    Control FindControl(string p_ControlId);
  }
}
