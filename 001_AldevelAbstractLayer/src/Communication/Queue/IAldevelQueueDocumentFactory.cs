/*
 * Contract for turning an indexable item, a schema version and a database name into an
 * AldevelQueueMessage, and for clearing an identity existence cache.
 */
using Aldevel.AbstractLayer.Communication.Queue.MessageDefinition;
using Aldevel.AbstractLayer.RepositoryItem;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  public interface IAldevelQueueDocumentFactory
  {
    AldevelQueueMessage CreateDocument(AldevelIndexableItem p_Item, int p_SchemaVersion, string p_DatabaseName);

    void ClearIdentityExistenceCache();
  }
}
