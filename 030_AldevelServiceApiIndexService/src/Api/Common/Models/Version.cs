/*
 * Response model holding one latest version number, set only at construction.
 */
namespace Aldevel.Service.Api.IndexService.Api.Common.Models
{
    public class Version
    {
        public int Latest { get; private set; }

        public Version(int p_Latest)
        {
            Latest = p_Latest;
        }
    }
}
