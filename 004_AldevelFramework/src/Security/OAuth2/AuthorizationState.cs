/*
 * Holds OAuth2 authorization parameters as string entries of a PropertiesContainer. Each typed
 * property reads and writes one fixed key, such as access_token or redirect_uri, so values set
 * under those names elsewhere show up here too.
 */
using Aldevel.Framework.Collections;
using System.Collections.Concurrent;

namespace Aldevel.Framework.Security.OAuth2
{
    public class AuthorizationState : PropertiesContainer<string>
    {
        public string AccessToken
        {
            get { return Get("access_token"); }
            set { Set("access_token", value); }
        }

        public string ClientId
        {
            get { return Get("client_id"); }
            set { Set("client_id", value); }
        }

        public string Error
        {
            get { return Get("error"); }
            set { Set("error", value); }
        }

        public string ErrorDescription
        {
            get { return Get("error_description"); }
            set { Set("error_description", value); }
        }

        public string ErrorUri
        {
            get { return Get("error_uri"); }
            set { Set("error_uri", value); }
        }

        public bool IsAborted
        {
            get
            {
                bool isAborted;
                // Stored through bool.ToString() as "True" or "False". bool.TryParse ignores case,
                // and any missing or unparsable text, for example "" or "yes", reads as false.
                if (!bool.TryParse(Get("is_aborted"), out isAborted))
                {
                    isAborted = false;
                }
                return isAborted;
            }
            set { Set("is_aborted", value.ToString()); }
        }

        public string RedirectUri
        {
            get { return Get("redirect_uri"); }
            set { Set("redirect_uri", value); }
        }

        public string State
        {
            get { return Get("state"); }
            set { Set("state", value); }
        }

        public AuthorizationState()
        {
            // The container's DefaultValue is set to the empty string rather than left at its own
            // default.
            DefaultValue = "";
        }
    }
}
