/*
 * Forwards client response commands to Sitecore's static SheerResponse after checking arguments
 * with Precondition, so callers can depend on ISheerResponse instead of the static class. Every
 * method except Refresh hands back the ClientCommand that SheerResponse returns.
 */
#region using

using Aldevel.Framework.CNL;
using Sitecore.Web.UI;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

#endregion

namespace Aldevel.Framework.Utils
{
  public class SheerResponseWrapper : ISheerResponse
  {
    public ClientCommand Alert(string p_Message)
    {
      Precondition.NotEmpty(p_Message, () => p_Message);

      return SheerResponse.Alert(p_Message);
    }

    public ClientCommand SetDialogValue(string p_ItemId)
    {
      Precondition.NotEmpty(p_ItemId, () => p_ItemId);
      
      return SheerResponse.SetDialogValue(p_ItemId);
    }

    public ClientCommand JavascriptEval(string p_Javascript)
    {
      Precondition.NotEmpty(p_Javascript, () => p_Javascript);
      
      // The script text goes to SheerResponse.Eval unchanged.
      return SheerResponse.Eval(p_Javascript);
    }

    /// <summary>
    /// Takes no arguments, so there is nothing to check before forwarding.
    /// </summary>
    public ClientCommand CloseWindow()
    {
      return SheerResponse.CloseWindow();
    }

    public void Refresh(Control p_Control)
    {
      Precondition.NotNull(p_Control, () => p_Control);

      SheerResponse.Refresh(p_Control);
    }
    
    public ClientCommand SetAttribute(string p_Id, string p_Name, string p_Value)
    {
      Precondition.NotEmpty(p_Id, () => p_Id);
      Precondition.NotEmpty(p_Name, () => p_Name);
      
      // The value is not checked, so an empty or null attribute value is passed through.
      return SheerResponse.SetAttribute(p_Id, p_Name, p_Value);
    }

    public ClientCommand SetStyle(string p_Id, string p_Name, string p_Value)
    {
      Precondition.NotEmpty(p_Id, () => p_Id);
      Precondition.NotEmpty(p_Name, () => p_Name);
      // Unlike SetAttribute, SetStyle requires a non-empty value.
      Precondition.NotEmpty(p_Value, () => p_Value);
      
      return SheerResponse.SetStyle(p_Id, p_Name, p_Value);
    }

    public ClientCommand SetInnerHtml(string p_Id, string p_Value)
    {
      Precondition.NotEmpty(p_Id, () => p_Id);
      // An empty inner HTML is refused here, so clearing an element needs another call.
      Precondition.NotEmpty(p_Value, () => p_Value);
      
      return SheerResponse.SetInnerHtml(p_Id, p_Value);
    }

    public ClientCommand ShowModalDialog(string p_Url, string p_Width, string p_Height, string p_Message, bool p_Response)
    {
      Precondition.NotEmpty(p_Url, () => p_Url);
      Precondition.NotEmpty(p_Width, () => p_Width);
      Precondition.NotEmpty(p_Height, () => p_Height);
      // The message is only checked for null, so an empty message is allowed, whereas the URL and
      // both size strings must be non-empty.
      Precondition.NotNull(p_Message, () => p_Message);
      
      return SheerResponse.ShowModalDialog(p_Url, p_Width, p_Height, p_Message, p_Response);
    }
  }
}
