using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// The index operations of an Aldevel index, initialized with the index's configuration.
  /// </summary>
  public interface IAldevelIndexOperations : IIndexOperations
  {
    void Initialize(AldevelIndexConfiguration p_Configuration, IBinaryDataPropertiesWriter p_BinaryDataPropertiesWriter);
  }
}
