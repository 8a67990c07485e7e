/*
 * Tells whether a user agent string is Aldevel's own.
 */
namespace Aldevel.Framework.Http
{
    public interface IHttpRequestUserAgentResolver
    {
        bool IsAldevelUserAgent(string p_UserAgent);
    }
}
