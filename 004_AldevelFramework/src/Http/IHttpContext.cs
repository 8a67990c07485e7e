using System.Security.Principal;

namespace Aldevel.Framework.Http
{
    /// <summary>
    /// Request, response, server and user for one request.
    /// </summary>
    public interface IHttpContext
    {
        IHttpRequest Request { get; }

        IHttpResponse Response { get; }

        IHttpServerUtility Server { get; }

        IPrincipal User { get; }

        /// <summary>
        /// The values kept for the length of the request.
        /// </summary>
        System.Collections.IDictionary Items { get; }

        /// <summary>
        /// Rewrites the path of the current request.
        /// </summary>
        void RewritePath(string p_FilePath, string p_PathInfo, string p_QueryString);
    }
}
