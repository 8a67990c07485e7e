/*
 * Base for document factories: subclasses implement CreateIndexableItem and can run their build
 * steps through TryBuildDocument, which turns any failure into an InvalidItemException carrying
 * the item's unique ID.
 */
using System;
using System.Reflection;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
  public abstract class AbstractDocumentFactory : IDocumentFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    protected IDocumentBuilderFactory m_DocumentBuilderFactory;

    protected AbstractDocumentFactory(IDocumentBuilderFactory p_DocumentBuilderFactory)
    {
      Precondition.NotNull(p_DocumentBuilderFactory, () => p_DocumentBuilderFactory);
      m_DocumentBuilderFactory = p_DocumentBuilderFactory;
    }

    /// <inheritdoc />
    public abstract AldevelIndexableItem CreateIndexableItem(IIndexable p_Indexable,
                                                           IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig);

    /// <summary>
    /// Any exception from the action, whatever its type, is logged with the item's unique ID and
    /// message, then replaced by an InvalidItemException that wraps the original as its inner
    /// exception, so callers see a single exception type.
    /// </summary>
    protected void TryBuildDocument(Action p_Action, IIndexable p_Indexable)
    {
      try
      {
        p_Action();
      }
      catch (Exception ex)
      {
        string uniqueId = p_Indexable.UniqueId.ToString();

        s_Logger.Error(
          string.Format("An exception occurred while trying to process the item {0}: {1}", uniqueId,
                        ex.Message), ex);

        throw new InvalidItemException(uniqueId, ex);
      }
    }
  }
}
