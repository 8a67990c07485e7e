/*
 * Builds a queue URI that carries the given username and, if set, the password as its user-info
 * part. The input string is returned as is when the username is null or empty or the URI does not
 * parse as absolute.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Configuration
{
  public class QueueUriFactory 
    : IQueueUriFactory
  {
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <inheritdoc />
    public string CreateQueueUri(string p_QueueUri, string p_Username, string p_Password)
    {
      s_Logger.TraceEntering("CreateQueueUri");

      var output = p_QueueUri;

      if (!string.IsNullOrEmpty(p_Username))
      {
        Uri uri;
        if (Uri.TryCreate(output, UriKind.Absolute, out uri))
        {
          var uriWithCredentialsBuilder = new UriBuilder(uri);
          // Credentials already in the URI win, and the given ones are neither merged nor
          // overwritten.
          if (string.IsNullOrEmpty(uriWithCredentialsBuilder.UserName))
          {
            // Escaping keeps characters such as '@' or ':' in the name from breaking the user-info
            // part.
            uriWithCredentialsBuilder.UserName = Uri.EscapeDataString(p_Username);
            if (!string.IsNullOrEmpty(p_Password))
            {
              uriWithCredentialsBuilder.Password = Uri.EscapeDataString(p_Password);
            }
          }
          else
          {
            // These components leave out the user info, so the existing credentials are not
            // written to the log.
            s_Logger.Debug("No new credentials will be set because the queue URI (\"{0}\") already contains credentials.", uri.GetComponents(UriComponents.SchemeAndServer | UriComponents.PathAndQuery, UriFormat.UriEscaped));
          }

          // This runs even when credentials were already present, so a parsed URI is always
          // returned in the builder's form, not as the raw input.
          output = uriWithCredentialsBuilder.Uri.ToString();
        }
        else
        {
          s_Logger.Warn("The queue URI (\"{0}\") is not a valid URI. No credentials will be set.", p_QueueUri);
        }
      }
      else
      {
        s_Logger.Debug("No credentials will be set because p_Username is null or empty.");
      }

      s_Logger.TraceExiting("CreateQueueUri");

      return output;
    }
  }
}
