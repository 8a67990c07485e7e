/*
 * Plain holder for a security entity's name and type, with no checks.
 */
namespace Aldevel.SearchProvider.Security
{
    public class SecurityEntityType
    {
        public string Name { get; set; }

        public string Type { get; set; }
    }
}
