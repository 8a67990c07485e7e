/*
 * Declares turning one indexable into an AldevelIndexableItem, using a pipeline args factory and
 * the property store values.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
  public interface IDocumentFactory
  {
    AldevelIndexableItem CreateIndexableItem(IIndexable p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig);
  }
}
