/*
 * Maps a virtual path to a physical path on the server.
 */
namespace Aldevel.Framework.Http
{
    public interface IHttpServerUtility
    {
        string MapPath(string p_Path);
    }
}
