/*
 * Holds an integer API version that is set once in the constructor.
 */
namespace Aldevel.Service.Api.Framework.Version
{
    public class ApiVersion
    {
        public int Version { get; private set; }

        public ApiVersion(int p_Version)
        {
            Version = p_Version;
        }
    }
}
