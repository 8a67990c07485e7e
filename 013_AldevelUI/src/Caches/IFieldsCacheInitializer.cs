/*
 * Obsolete contract whose single method initializes a cache handler of FieldConfig entries.
 */
using System;
using Aldevel.Framework.Caching;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.UI.Caches
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IFieldsCacheInitializer
  {
    void Initialize(ICacheHandler<FieldConfig> p_CacheHandler);
  }
}
