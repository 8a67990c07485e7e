using System;

namespace Aldevel.SearchProvider.Applications.HtmlControls.OAuth
{
    /// <summary>
    /// Represents the event arguments returned by the GenerateNotifyAuthorizationCompleteScript event.
    /// </summary>
    public class GenerateNotifyAuthorizationCompletedScriptEventArgs
        : EventArgs
    {
        /// <summary>
        /// The Client script.
        /// </summary>
        public string ClientScript
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateNotifyAuthorizationCompletedScriptEventArgs"/> class.
        /// </summary>
        public GenerateNotifyAuthorizationCompletedScriptEventArgs()
        {
            // Starts as an empty string so handlers can append without checking for null.
            ClientScript = "";
        }
    }
}
