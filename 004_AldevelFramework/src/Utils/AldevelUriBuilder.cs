/*
 * Wraps System.UriBuilder to grow a URI step by step: AppendToPath adds path segments,
 * AddQueryParameter appends URL-encoded name=value pairs, and Uri reads the absolute result at any
 * point. Every call changes the one wrapped builder, so call order sets the order of segments and
 * parameters.
 */
using System;
using System.Web;
using Aldevel.Framework.CNL;
using Sitecore;
using Sitecore.StringExtensions;
using Sitecore.Web;

namespace Aldevel.Framework.Utils
{
    public class AldevelUriBuilder
    {
        private const char SLASH = '/';
        private const string EQUAL = "=";
        private const char FIRST_QUERY_PARAM_PREFIX = '?';
        private const string OTHER_QUERY_PARAM_PREFIX = "&";

        private readonly UriBuilder m_UriBuilder;

        public string Uri
        {
            get { return m_UriBuilder.Uri.AbsoluteUri; }
        }

        public AldevelUriBuilder(string p_Uri)
        {
            Precondition.NotEmpty(p_Uri, () => p_Uri);

            m_UriBuilder = new UriBuilder(p_Uri);
        }

        public AldevelUriBuilder(Uri p_Uri)
        {
            Precondition.NotNull(p_Uri, () => p_Uri);

            m_UriBuilder = new UriBuilder(p_Uri);
        }

        public void AppendToPath(string p_RelativePath)
        {
            Precondition.NotEmpty(p_RelativePath, () => p_RelativePath);

            // Example: with path "/api" and input " /v1/ ", the trimmed "v1" gets a leading slash
            // and the path becomes "/api/v1"; with path "/" it becomes "/v1".
            string path = p_RelativePath.Trim().Trim(SLASH);

            if (!m_UriBuilder.Path.EndsWith(SLASH.ToString()))
            {
                path = SLASH + path;
            }

            m_UriBuilder.Path += path;
        }

        public void AddQueryParameter(string p_ParameterName, string p_ParameterValue)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);
            Precondition.NotNull(p_ParameterValue, () => p_ParameterValue);

            string query = m_UriBuilder.Query;

            string parameterName = p_ParameterName.Trim();
            string parameterValue = p_ParameterValue.Trim();

            // UriBuilder.Query returns the leading '?' and its setter adds one back, so it is
            // trimmed first to avoid "??". Example: query "?a=1" plus ("b", " x y ") gives
            // "a=1&b=x+y".
            m_UriBuilder.Query = String.IsNullOrEmpty(query) ? ConfigureQueryParameter(parameterName, parameterValue) : query.TrimStart(FIRST_QUERY_PARAM_PREFIX) + OTHER_QUERY_PARAM_PREFIX + ConfigureQueryParameter(parameterName, parameterValue);
        }

        public void AddQueryParameter(string p_ParameterName, bool p_ParameterValue)
        {
            // Booleans are written as "true" or "false".
            AddQueryParameter(p_ParameterName, p_ParameterValue.ToString().ToLowerInvariant());
        }

        public void AddQueryParameter(string p_ParameterName, Int64 p_ParameterValue)
        {
            AddQueryParameter(p_ParameterName, p_ParameterValue.ToString());
        }

        private string ConfigureQueryParameter(string p_ParameterName, string p_ParameterValue)
        {
            return HttpUtility.UrlEncode(p_ParameterName) + EQUAL + HttpUtility.UrlEncode(p_ParameterValue);
        }
    }
}
