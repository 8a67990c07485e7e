/*
 * Tests an access right for item read and for wildcard.
 */
namespace Aldevel.Framework.Items
{
    public interface IAccessRight
    {
        bool IsItemRead();
        bool IsWildcard();
    }
}
