/*
 * Wraps an outbound System.Net.HttpWebRequest behind IHttpWebRequest so callers can configure and
 * send it without touching System.Net directly. Property getters and setters forward one-to-one to
 * the wrapped request. The expected order is: set properties, optionally write the body through
 * GetRequestStream, then call GetResponse, whose result is wrapped in HttpWebResponse.
 */
using Aldevel.Framework.CNL;
using System;
using System.IO;
using System.Net;

namespace Aldevel.Framework.Http
{
	public class HttpWebRequest : IHttpWebRequest
	{
		private readonly System.Net.HttpWebRequest m_HttpWebRequest;

		public bool AllowAutoRedirect
		{
			get
			{
				return this.m_HttpWebRequest.AllowAutoRedirect;
			}
			set
			{
				this.m_HttpWebRequest.AllowAutoRedirect = value;
			}
		}

		public string Accept
		{
			get
			{
				return this.m_HttpWebRequest.Accept;
			}
			set
			{
				this.m_HttpWebRequest.Accept = value;
			}
		}

		public DecompressionMethods AutomaticDecompression
		{
			get
			{
				return this.m_HttpWebRequest.AutomaticDecompression;
			}
			set
			{
				this.m_HttpWebRequest.AutomaticDecompression = value;
			}
		}

		public string ContentType
		{
			get
			{
				return this.m_HttpWebRequest.ContentType;
			}
			set
			{
				this.m_HttpWebRequest.ContentType = value;
			}
		}

		public CookieContainer CookieContainer
		{
			get
			{
				return this.m_HttpWebRequest.CookieContainer;
			}
			set
			{
				this.m_HttpWebRequest.CookieContainer = value;
			}
		}

		public ICredentials Credentials
		{
			get
			{
				return this.m_HttpWebRequest.Credentials;
			}
			set
			{
				this.m_HttpWebRequest.Credentials = value;
			}
		}

		/// <summary>
		/// Returns the live header collection; adding to it changes the outgoing request.
		/// </summary>
		public WebHeaderCollection Headers
		{
			get
			{
				return this.m_HttpWebRequest.Headers;
			}
		}

		public bool KeepAlive
		{
			get
			{
				return this.m_HttpWebRequest.KeepAlive;
			}
			set
			{
				this.m_HttpWebRequest.KeepAlive = value;
			}
		}

		public string Method
		{
			get
			{
				return this.m_HttpWebRequest.Method;
			}
			set
			{
				this.m_HttpWebRequest.Method = value;
			}
		}

		public string Referer
		{
			get
			{
				return this.m_HttpWebRequest.Referer;
			}
			set
			{
				this.m_HttpWebRequest.Referer = value;
			}
		}

		public Uri RequestUri
		{
			get
			{
				return this.m_HttpWebRequest.RequestUri;
			}
		}

		/// <summary>
		/// In milliseconds, as on the wrapped request.
		/// </summary>
		public int Timeout
		{
			get
			{
				return this.m_HttpWebRequest.Timeout;
			}
			set
			{
				this.m_HttpWebRequest.Timeout = value;
			}
		}

		public string UserAgent
		{
			get
			{
				return this.m_HttpWebRequest.UserAgent;
			}
			set
			{
				this.m_HttpWebRequest.UserAgent = value;
			}
		}

		public HttpWebRequest(System.Net.HttpWebRequest p_HttpWebRequest)
		{
			Precondition.NotNull(p_HttpWebRequest, () => () => p_HttpWebRequest);
			this.m_HttpWebRequest = p_HttpWebRequest;
		}

		/// <summary>
		/// Opening the body stream starts the request, so method and header properties must be set
		/// first; the wrapped request rejects most changes after this point.
		/// </summary>
		public Stream GetRequestStream()
		{
			return this.m_HttpWebRequest.GetRequestStream();
		}

		public IHttpWebResponse GetResponse()
		{
			// Errors from the wrapped GetResponse, including WebException for error status codes,
			// are not caught here and reach the caller.
			return new HttpWebResponse((System.Net.HttpWebResponse)this.m_HttpWebRequest.GetResponse());
		}
	}
}
