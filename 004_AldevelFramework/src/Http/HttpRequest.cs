/*
 * Wraps an ASP.NET request behind IHttpRequest and passes most properties straight through to it.
 * It classifies requests by splitting the path info (or the file path, when path info is empty) on
 * '/' and looking for segments such as "ua", "querySuggest", "token" or "search". The segment list
 * is rebuilt on every read.
 */
using Aldevel.Framework.CNL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Aldevel.Framework.Http
{
	public class HttpRequest : IHttpRequest
	{
		/// <summary>
		/// Matches a whole segment of 'v' or 'V' followed by digits, such as "v2"; the anchors
		/// reject "v2a".
		/// </summary>
		private static readonly Regex s_IndexingEndpointContainsVersion = new Regex("^[vV]\\d+$", RegexOptions.Compiled);

		private readonly System.Web.HttpRequest m_Request;

		public string ContentType
		{
			get
			{
				return this.m_Request.ContentType;
			}
		}

		public HttpCookieCollection Cookies
		{
			get
			{
				return this.m_Request.Cookies;
			}
		}

		public System.Collections.Specialized.NameValueCollection Headers
		{
			get
			{
				return this.m_Request.Headers;
			}
		}

		public string FilePath
		{
			get
			{
				return this.m_Request.FilePath;
			}
		}

		public string HttpMethod
		{
			get
			{
				return this.m_Request.HttpMethod;
			}
		}

		public Stream InputStream
		{
			get
			{
				return this.m_Request.InputStream;
			}
		}

		public bool IsAnalyticsRequest
		{
			get
			{
				// Segments are compared exactly and case-sensitively, so "UA" does not count.
				return this.PathInfoOrFilePathParts.Any((string segment) => segment.Equals("ua"));
			}
		}

		public bool IsQuerySuggestRequest
		{
			get
			{
				return this.PathInfoOrFilePathParts.Contains("querySuggest");
			}
		}

		public bool IsSearchRequest
		{
			get
			{
				IList<string> pathInfoOrFilePathParts = this.PathInfoOrFilePathParts;
				// Only the first "search" segment counts. For example, "/rest/search" gives ["",
				// "rest", "search"], where search is last, so the result is true.
				// "/rest/search/v2" is true because "v2" matches the version pattern.
				// "/rest/search/v2/x" fails both checks.
				int searchPartIndex = pathInfoOrFilePathParts.IndexOf("search");
				if (searchPartIndex >= 0)
				{
					if (!this.HasOneMorePart(pathInfoOrFilePathParts, searchPartIndex))
					{
						return this.HasExactlyNumberOfParts(pathInfoOrFilePathParts, searchPartIndex);
					}
					return HttpRequest.s_IndexingEndpointContainsVersion.IsMatch(pathInfoOrFilePathParts[searchPartIndex + 1]);
				}
				return false;
			}
		}

		public bool IsTokenRequest
		{
			get
			{
				return this.PathInfoOrFilePathParts.Contains("token");
			}
		}

		public string PathInfo
		{
			get
			{
				return this.m_Request.PathInfo;
			}
		}

		private string PathInfoOrFilePath
		{
			get
			{
				if (string.IsNullOrEmpty(this.PathInfo))
				{
					return this.FilePath;
				}
				return this.PathInfo;
			}
		}

		private IList<string> PathInfoOrFilePathParts
		{
			get
			{
				// A leading '/' yields an empty first segment. A trailing '/' yields an empty last
				// one, which counts as a part in the search checks.
				return new List<string>(this.PathInfoOrFilePath.Split(new char[]
				{
					'/'
				}));
			}
		}

		public Uri Url
		{
			get
			{
				return this.m_Request.Url;
			}
		}

		public string UserAgent
		{
			get
			{
				return this.m_Request.UserAgent;
			}
		}

		public string UserHostAddress
		{
			get
			{
				return this.m_Request.UserHostAddress;
			}
		}

		public HttpRequest(System.Web.HttpRequest p_HttpRequest)
		{
			Precondition.NotNull(p_HttpRequest, () => () => p_HttpRequest);
			this.m_Request = p_HttpRequest;
		}

		private bool HasOneMorePart(IList<string> p_PathInfoParts, int p_CurrentIndex)
		{
			// True when exactly one segment follows the one at p_CurrentIndex.
			return p_PathInfoParts.Count == p_CurrentIndex + 2;
		}

		private bool HasExactlyNumberOfParts(IList<string> p_PathInfoParts, int p_CurrentIndex)
		{
			// True when the segment at p_CurrentIndex is the last one.
			return p_PathInfoParts.Count == p_CurrentIndex + 1;
		}
	}
}
