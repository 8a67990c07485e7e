using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Sends commands to the Sheer client.
  /// </summary>
  public interface ISheerResponse
  {
    // Displays a dialog with the specified message and OK and Cancel buttons.
    ClientCommand Alert(string p_Message);

    // Sets the value of the current modal dialog.
    ClientCommand SetDialogValue(string p_ItemId);

    // Performs an evaluation of the specified JavaScript.
    ClientCommand JavascriptEval(string p_Javascript);

    // Closes the current Sitecore client window.
    ClientCommand CloseWindow();

    // Sets an attribute value knowing its HTML ID and the attribute name..
    ClientCommand SetAttribute(string p_Id, string p_Name, string p_Value);

    // Sets a style value knowing its HTML ID and the style name.
    ClientCommand SetStyle(string p_Id, string p_Name, string p_Value);

    // Sets an element inner HTML object
    ClientCommand SetInnerHtml(string p_Id, string p_Value);

    // Shows a modal dialog and waits for its return.
    ClientCommand ShowModalDialog(string p_Url, string p_Width, string p_Height, string p_Message, bool p_Response);

    // Refreshes the specified control.
    void Refresh(Control p_Control);
  }
}
