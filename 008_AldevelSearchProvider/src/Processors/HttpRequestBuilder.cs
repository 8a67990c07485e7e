/*
 * Creates HTTP requests for a URL with a fixed user agent and redirects enabled, turning any
 * creation failure into a logged WebException. BuildHttpWebRequest wraps the result in the
 * framework's request type.
 */
using System;
using System.Net;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;
using Aldevel.Framework.Log;
using Sitecore.Diagnostics;
using HttpWebRequest = System.Net.HttpWebRequest;

namespace Aldevel.SearchProvider.Processors {
    public class HttpRequestBuilder : IHttpRequestBuilder {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public HttpWebRequest BuildHttpRequest(string p_Url) {
            Precondition.NotEmpty(p_Url, () => p_Url);
            string exceptionMessage = string.Format("Impossible to create a web request with the following url : {0}", p_Url);

            // Respecting contract
            HttpWebRequest webRequest = null;
            try {
                // A URL whose scheme does not produce an HttpWebRequest makes the 'as' cast yield
                // null rather than throw.
                webRequest = WebRequest.Create(p_Url) as HttpWebRequest;
            }
            catch (Exception ex) {
                HandleException(exceptionMessage, ex);
            }
            // HandleException always throws, so execution past this point has a non-null request.
            if (webRequest == null) HandleException(exceptionMessage, new ArgumentNullException());
            webRequest.UserAgent = "Aldevel Sitecore Search Provider";
            webRequest.AllowAutoRedirect = true;
            return webRequest;
        }

        public IHttpWebRequest BuildHttpWebRequest(string p_Url) {
            Precondition.NotNull(p_Url, () => p_Url);
            return new Aldevel.Framework.Http.HttpWebRequest(BuildHttpRequest(p_Url));
        }

        private void HandleException(string p_Message, Exception p_Exception) {
            Assert.ArgumentNotNull(p_Exception, "p_Exception");
            Assert.ArgumentNotNullOrEmpty(p_Message, "p_Message");
            s_Logger.Error(p_Message, p_Exception);
            // The original exception is kept as the inner exception so callers can inspect the
            // cause.
            throw new WebException(p_Message, p_Exception);
        }
    }
}
