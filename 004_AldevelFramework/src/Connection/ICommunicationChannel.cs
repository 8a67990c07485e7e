/*
 * Queries the search service for status: collection names, field and document counts, documents
 * pending deletion, security provider health, and whether a source is outdated.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Connection
{
    public interface ICommunicationChannel
    {
        IEnumerable<string> GetCollectionNames();
        int GetNumberOfFields(string p_FieldSetName);
        int GetNumberOfDocuments(string p_SourceName);
        int GetNumberOfDocumentsToDelete(string p_SourceName);
        bool IsSecurityProviderHealthy(string p_SecurityProviderName);
        bool IsSourceOutdated(string p_SourceName);
    }
}
