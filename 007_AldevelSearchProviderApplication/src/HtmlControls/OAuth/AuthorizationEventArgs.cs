using System;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security.OAuth2;

namespace Aldevel.SearchProvider.Applications.HtmlControls.OAuth
{
    /// <summary>
    /// Represents the event arguments passed to event handlers of the <see cref="AuthorizationControl"/>. 
    /// </summary>
    public class AuthorizationEventArgs
        : EventArgs
    {
        /// <summary>
        /// Returns the <see cref="AuthorizationState"/> of the connection to Aldevel Cloud.
        /// </summary>
        public AuthorizationState State
        {
            get;
            private set;
        }

        /// <summary>
        /// The state is required; a null value is rejected.
        /// </summary>
        public AuthorizationEventArgs(AuthorizationState p_State)
        {
            Precondition.NotNull(p_State, () => p_State);

            State = p_State;
        }
    }
}
