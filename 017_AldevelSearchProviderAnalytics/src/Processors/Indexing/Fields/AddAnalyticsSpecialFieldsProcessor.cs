/*
 * Adds the analytics special fields to the indexing get-fields pipeline: Process asks its field
 * fetcher for field information and appends each entry to p_Args.Fields. The parameterless
 * constructor uses AnalyticsSitecoreSpecialFieldsFetcher, and the other constructor accepts any
 * non-null IFieldFetcher.
 */
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Analytics.Fields;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider.Analytics.Processors.Indexing.Fields
{
    public class AddAnalyticsSpecialFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IFieldFetcher m_AnalyticsSpecialFieldFetcher;

        public AddAnalyticsSpecialFieldsProcessor() : this (new AnalyticsSitecoreSpecialFieldsFetcher())
        {
        }

        public AddAnalyticsSpecialFieldsProcessor(IFieldFetcher p_AnalyticsSpecialFieldFetcher)
        {
            Precondition.NotNull(() => p_AnalyticsSpecialFieldFetcher);

            m_AnalyticsSpecialFieldFetcher = p_AnalyticsSpecialFieldFetcher;
        }

        public void Process(AldevelIndexingGetFieldsArgs p_Args)
        {
            Precondition.NotNull(() => p_Args);

            // Entries are appended in fetch order, with no check against fields already present in
            // the args.
            m_AnalyticsSpecialFieldFetcher.ListFieldInformation().ForEach(p_Args.Fields.Add);
        }
    }
}
