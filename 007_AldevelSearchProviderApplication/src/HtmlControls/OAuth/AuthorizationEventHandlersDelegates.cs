/*
 * Declares handler signatures for authorization events and for generating the script that notifies
 * authorization completion.
 */
namespace Aldevel.SearchProvider.Applications.HtmlControls.OAuth
{
    public delegate void AuthorizationEventHandlerDelegate(object p_Sender, AuthorizationEventArgs p_Args);

    public delegate void GenerateNotifyAuthorizationCompletedScriptDelegate(object p_Sender, GenerateNotifyAuthorizationCompletedScriptEventArgs p_Args);
}
