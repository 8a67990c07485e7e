/*
 * Dictionary cache factory whose new CreateCache hides the inherited one; a single public method
 * returning IDictionary satisfies both declarations.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Caching
{
    public interface IDictionaryCacheFactory<TKey, TValue> : ICacheFactory<IDictionary<TKey, TValue>>
    {
        new IDictionary<TKey, TValue> CreateCache();
    }
}
