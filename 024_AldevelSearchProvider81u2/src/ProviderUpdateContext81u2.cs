/*
 * Extends the base update context with a thread-safe map keyed by indexable unique id, and traces
 * its construction.
 */
using System.Reflection;
using System.Collections.Concurrent;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider81u2
{
    public class ProviderUpdateContext81u2 : Aldevel.SearchProvider.ProviderUpdateContext
    {
        /// <summary>
        /// The logger is resolved once from the declaring type and shared by every instance.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ConcurrentDictionary<IIndexableUniqueId, object> Processed { get; set; }

        public ProviderUpdateContext81u2(ISearchIndex p_Index, IIndexCommunication p_Communication)
            : base(p_Index, p_Communication)
        {
            s_Logger.TraceEntering("ProviderUpdateContext(ISearchIndex, IIndexCommunication)");
            // Processed starts empty after the base constructor runs, and its public setter can
            // replace it later.
            Processed = new ConcurrentDictionary<IIndexableUniqueId, object>();
            s_Logger.TraceExiting("ProviderUpdateContext(ISearchIndex, IIndexCommunication)");
        }
    }
}
