/*
 * Resolves a field reader for an indexable field. It reuses readers from a static cache shared by
 * all factory instances and falls back to the configured map, or to a DefaultFieldReader when no
 * map was given. Every result, cached or new, is returned inside a new FieldReaderWrapper.
 */
using System.Reflection;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.FieldReaders;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.FieldReaders
{
  public class FieldReaderFactory : IFieldReaderFactory
  {
    private const string ALDEVEL_FIELD_READER_CACHE_NAME = "[AldevelFieldReaderCache]";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Created once at type initialization from the content search configuration. Because it is
    /// static, one cache serves every factory instance.
    /// </summary>
    private static readonly FieldReaderCache s_FieldReaderCache = new FieldReaderCache(ALDEVEL_FIELD_READER_CACHE_NAME, ContentSearchConfigurationSettingsProvider.GetInstance().FieldReaderCache());
    
    private readonly FieldReaderMap m_FieldReaderMap;
    
    public FieldReaderFactory(FieldReaderMap p_FieldReaderMap)
    {
      m_FieldReaderMap = p_FieldReaderMap;
    }

    public IFieldReader GetFieldReader(IIndexableDataField p_Field)
    {
      Precondition.NotNull(p_Field, () => () => p_Field);

      // A missing type key only writes a debug message naming the field's FieldType, or "null";
      // resolution continues normally.
      if (string.IsNullOrEmpty(p_Field.TypeKey))
      {
        s_Logger.Debug(string.Format("Field '{0}' has no type defined and will be considered as {1}", p_Field.Name, p_Field.FieldType != null ? p_Field.FieldType.Name : "null"));
      }

      var fieldReader = s_FieldReaderCache.Get(p_Field);

      // On a cache miss, the resolved reader is stored under this field, so later calls for it
      // skip the map. Since the cache is shared, a reader resolved through one factory's map is
      // also returned to factories holding a different map.
      if (fieldReader == null)
      {
        fieldReader = m_FieldReaderMap == null ? new DefaultFieldReader() : m_FieldReaderMap.GetFieldReader(p_Field);

        s_FieldReaderCache.Add(p_Field, fieldReader);
      }

      return new FieldReaderWrapper(fieldReader);
    }
  }
}
