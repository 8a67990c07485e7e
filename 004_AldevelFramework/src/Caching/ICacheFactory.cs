/*
 * Cache factory whose out TCache makes it covariant, so a factory of a derived reference type
 * converts to a factory of its base type.
 */
namespace Aldevel.Framework.Caching
{
    public interface ICacheFactory<out TCache>
    {
        TCache CreateCache();
    }
}
