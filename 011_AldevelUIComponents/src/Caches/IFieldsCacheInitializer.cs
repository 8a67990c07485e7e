/*
 * Contract for filling a FieldConfig cache through the cache handler passed to Initialize.
 */
using Aldevel.Framework.Caching;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.UI.Components.Caches
{
  public interface IFieldsCacheInitializer
  {
    #region Methods

    void Initialize(ICacheHandler<FieldConfig> p_CacheHandler);

    #endregion Methods
  }
}
