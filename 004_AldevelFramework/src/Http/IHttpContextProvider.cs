/*
 * Supplies the IHttpContext for the current request.
 */
namespace Aldevel.Framework.Http
{
    public interface IHttpContextProvider
    {
        IHttpContext GetCurrent();
    }
}
