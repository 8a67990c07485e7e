/*
 * Issues client commands, broadcast to a frame, JavaScript evaluation or a modal dialog, each
 * returning the resulting IClientCommand.
 */
namespace Aldevel.Framework.Utils
{
  public interface IClientResponse
  {
     IClientCommand Broadcast(IClientCommand p_ClientCommand, string p_FrameName);

    IClientCommand Eval(string p_JavaScript);

    IClientCommand ShowModalDialog(string p_Url, string p_Width, string p_Height);
  }
}
