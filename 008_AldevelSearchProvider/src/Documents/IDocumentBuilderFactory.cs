/*
 * Declares getting a document builder for one indexable wrapper, given a pipeline args factory and
 * the property store values.
 */
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;

namespace Aldevel.SearchProvider.Documents
{
  public interface IDocumentBuilderFactory
  {
    IDocumentBuilder GetDocumentBuilder(IIndexableWrapper p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig);
  }
}
