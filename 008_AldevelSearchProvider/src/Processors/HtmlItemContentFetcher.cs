using System;
using System.IO;
using System.Net;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Http;
using Aldevel.SearchProvider.FormsAuthentication;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// <c>IItem</c> content fetcher using the text/html representation of an item.
    /// </summary>
    [Obsolete("This class is now obsolete. Please use the \"GetBinaryDataProcessor\" pipeline configured with pre-authentication.")]
    public class HtmlItemContentFetcher : IItemContentFetcher
    {
        #region PRIVATE VARIABLES

        /// <summary>
        ///     The HTTP Web Request the processor will use to fetch a Web Response.
        /// </summary>
        private readonly IHttpRequestBuilder m_RequestBuilder;

        /// <summary>
        ///     The Aldevel Index Configuration with access to the Forms Authentication Configuration
        /// </summary>
        private readonly AldevelIndexConfiguration m_IndexConfiguration;

        /// <summary>
        /// The forms authenticator.
        /// </summary>
        private readonly IFormsAuthenticator m_FormsAuthenticator;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        ///     <c>HtmlItemContentFetcher</c> constructor.
        /// </summary>
        /// <param name="p_RequestBuilder"></param>
        /// <param name="p_IndexConfiguration"></param>
        public HtmlItemContentFetcher(IHttpRequestBuilder p_RequestBuilder, AldevelIndexConfiguration p_IndexConfiguration)
        {
            Precondition.NotNull(p_RequestBuilder, () => p_RequestBuilder);
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);

            m_RequestBuilder = p_RequestBuilder;
            m_IndexConfiguration = p_IndexConfiguration;
            // Built from the same request builder and the index's forms settings and credentials.
            // It only logs in later, when cookies are first needed.
            m_FormsAuthenticator = new FormsAuthenticator(p_RequestBuilder, p_IndexConfiguration.FormsAuthConfiguration, new StateValueExtractor(), p_IndexConfiguration.SitecoreUsername, p_IndexConfiguration.SitecorePassword);
        }

        /// <summary>
        ///     <c>HtmlItemContentFetcher</c> constructor.
        /// </summary>
        /// <param name="p_RequestBuilder"></param>
        /// <param name="p_IndexConfiguration"></param>
        /// <param name="p_FormAuthenticator"></param>
        public HtmlItemContentFetcher(IHttpRequestBuilder p_RequestBuilder, AldevelIndexConfiguration p_IndexConfiguration, IFormsAuthenticator p_FormAuthenticator)
        {
            Precondition.NotNull(p_RequestBuilder, () => p_RequestBuilder);
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);

            m_RequestBuilder = p_RequestBuilder;
            m_IndexConfiguration = p_IndexConfiguration;
            // The authenticator is only used when forms authentication is configured, so with
            // basic login it can be null.
            m_FormsAuthenticator = p_FormAuthenticator;
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        ///     Connect to the specified url and get the response stream.
        /// </summary>
        /// <param name="p_Url"></param>
        /// <returns></returns>
        public Stream FetchItemContent(String p_Url)
        {
            // The caller owns the returned stream and must dispose it.
            return FetchHttpWebResponse(p_Url).GetResponseStream();
        }

        /// <summary>
        /// Fetches the HTTP web response.
        /// </summary>
        /// <param name="p_Url">The URL.</param>
        /// <returns>HttpWebResponse to the request</returns>
        public IHttpWebResponse FetchHttpWebResponse(String p_Url)
        {
            Precondition.NotNull(p_Url, () => p_Url);

            var request = m_RequestBuilder.BuildHttpWebRequest(p_Url);
            // Forms login and basic credentials are exclusive. With forms authentication
            // configured, no network credentials are sent.
            if (m_IndexConfiguration.FormsAuthConfiguration.IsFormsAuthenticationConfigured)
            {
                request.CookieContainer = GetFormsAuthenticatorCookies();
            }
            else
            {
                request.Credentials = new NetworkCredential(m_IndexConfiguration.SitecoreUsername, m_IndexConfiguration.SitecorePassword);
            }

            // Network and HTTP errors propagate to the caller. The processor catches and logs them
            // per URI.
            return request.GetResponse();
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        ///     Get the forms authenticator cookies.
        /// </summary>
        /// <returns>Cookies from m_FormsAuthenticator.</returns>
        private CookieContainer GetFormsAuthenticatorCookies()
        {
            // A login happens only while the container holds no cookies. Once any cookie is held,
            // it is reused for every later request without a new login.
            if (m_FormsAuthenticator.Cookies.Count == 0)
            {
                try
                {
                    m_FormsAuthenticator.Authenticate();
                }
                catch (WebException e)
                {
                    // Only a WebException is wrapped, keeping the login page and the original
                    // message. Other exceptions pass through unchanged.
                    throw new FormsAuthenticationException(string.Format("Error accessing login form \"{0}\" ({1}).", m_IndexConfiguration.FormsAuthConfiguration.FormsAuthLoginPage, e.Message));
                }
            }

            return m_FormsAuthenticator.Cookies;
        }

        #endregion
    }
}
