/*
 * Callback signature that receives a RequestCallbackDelegateArguments, matching PostAsync's
 * callback parameter.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public delegate void RequestCallbackDelegate(RequestCallbackDelegateArguments p_Args);
}
