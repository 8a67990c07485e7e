/*
 * Exposes an ASP.NET IHttpHandler for REST requests.
 */
using System.Web;

namespace Aldevel.Framework.Connection
{
    public interface IRestClientSessionWrapper
    {
        IHttpHandler GetRestHttpHandler();
    }
}
