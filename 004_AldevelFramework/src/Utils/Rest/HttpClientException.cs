/*
 * Exception describing a failed HTTP resource request, carrying the response body and its content
 * type alongside the inner exception. Callers read the status code from an inner WebException's
 * response and turn a JSON body into a HttpClientExceptionResponseBody, with failures along the
 * way logged and replaced by defaults rather than thrown.
 */
using System;
using System.Net;
using System.Reflection;

using Aldevel.Framework.Log;

namespace Aldevel.Framework.Utils.Rest
{
  public class HttpClientException : Exception
  {
    public string ContentType { get; internal set; }
    public string ResponseBody { get; internal set; }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Leaves ContentType and ResponseBody null, so GetResponseBodyObject skips deserialization and
    /// returns an empty body object.
    /// </summary>
    public HttpClientException()
      : base("An error has occurred while performing an HTTP call.")
    {
    }

    public HttpClientException(string p_ResourcePath, Exception p_InnerException)
      : base(string.Format("Failed to obtain resource located at '{0}'. See inner exception for details.", p_ResourcePath), p_InnerException)
    {
      ContentType  = "application/json";
      ResponseBody = "";
    }

    public HttpClientException(string p_ResourcePath, string p_ResponseBody, Exception p_InnerException)
      : base(string.Format("Failed to obtain resource located at '{0}'.\n[BEGIN RESPONSE BODY]{1}[END RESPONSE BODY]", p_ResourcePath, p_ResponseBody), p_InnerException)
    {
      ContentType  = "application/json";
      ResponseBody = p_ResponseBody;
    }

    public HttpClientException(string p_ResourcePath, string p_ContentType, string p_ResponseBody, Exception p_InnerException)
      : base(string.Format("Failed to obtain resource located at '{0}'.\n[BEGIN RESPONSE BODY]{1}[END RESPONSE BODY]", p_ResourcePath, p_ResponseBody), p_InnerException)
    {
      // A null or empty content type falls back to JSON, matching the other constructors.
      ContentType  = string.IsNullOrEmpty(p_ContentType) ? "application/json" : p_ContentType;
      ResponseBody = p_ResponseBody;
    }

    /// <summary>
    /// Falls back to NotFound when the inner exception is not a WebException or carries no
    /// HttpWebResponse, for example after a timeout with no response.
    /// </summary>
    public virtual HttpStatusCode GetHttpStatusCode()
    {
      HttpStatusCode expectedStatusCode = HttpStatusCode.NotFound;

      var exception = InnerException as WebException;

      if (exception != null) {
        var httpWebResponse = exception.Response as HttpWebResponse;

        if (httpWebResponse != null) {
          expectedStatusCode = httpWebResponse.StatusCode;
        }
      }

      return expectedStatusCode;
    }

    public HttpClientExceptionResponseBody GetResponseBodyObject()
    {
      return GetResponseBodyObject(new JsonSerializer());
    }

    internal HttpClientExceptionResponseBody GetResponseBodyObject(ISerializer p_Serializer)
    {
      s_Logger.TraceEntering("GetResponseBodyObject");

      CNL.Precondition.NotNull(p_Serializer, () => p_Serializer);

      HttpClientExceptionResponseBody responseBody = null;

      try {
        if (!string.IsNullOrEmpty(ResponseBody)) {
          // Substring test, so a type such as "application/json; charset=utf-8" also deserializes;
          // any other type is only logged.
          if (StringUtilities.ContainsIgnoreCase(ContentType, "application/json")) {
            responseBody = p_Serializer.DeserializeObjectFromString<HttpClientExceptionResponseBody>(ResponseBody);
          } else {
            s_Logger.Warn(string.Format(@"Response body is of type ""{0}"" when ""{1}"" was expected. Skipping deserialization. Enable DEBUG level for details.", ContentType, "application/json"));

            s_Logger.Debug(string.Format("Response content:\r\n{0}", ResponseBody));
          }
        } else {
          s_Logger.Debug("Response body is empty. Skipping deserialization.");
        }
      } catch (Exception ex) {
        string logMessage = string.Format("Unable to deserialize the response body of the exception. Response content:\r\n{0}", ResponseBody);

        s_Logger.Error(logMessage, ex);
      }

      s_Logger.TraceExiting("GetResponseBodyObject");

      // Never returns null: an empty body object stands in when nothing was parsed.
      return responseBody ?? new HttpClientExceptionResponseBody();
    }
  }
}
