/*
 * Provides an analytics search index that, after each refresh, asks a pipeline whether old entries
 * are due for removal. Initialize installs a field fetcher factory built on the pipeline runner
 * handler, then runs the base initialization. Refresh runs the base refresh and then CleanIndex.
 * CleanIndex reads the last cleanup date from the index property store and passes it through the
 * cleanup schedule pipeline. If a processor sets ShouldPerformCleanup, it cleans entries older
 * than IndexDurationInDays and records a new cleanup date.
 */
using System;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Analytics.Fields;
using Aldevel.SearchProvider.Analytics.Pipelines;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Analytics
{
    public class AnalyticsProviderIndex : ProviderIndex
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;

        /// <summary>
        /// Age limit in days for the cleanup cutoff; if never set it stays 0, so the cutoff passed
        /// to base.CleanIndex is the current time.
        /// </summary>
        public int IndexDurationInDays { get; set; }

        /// <summary>
        /// This constructor creates its own pipeline runner handler and database properties
        /// factory.
        /// </summary>
        public AnalyticsProviderIndex(string p_Name, string p_Group)
            : base(p_Name, p_Group, new AnalyticsIndexOperationsFactory())
        {
            m_PipelineRunnerHandler = new PipelineRunnerHandler(new PipelineRunner());
            m_IndexDatabasePropertiesFactory = new IndexDatabasePropertiesFactory();
        }

        /// <summary>
        /// Uses a fresh properties factory, and the 'as' cast gives null statistics when the
        /// summary does not implement IIndexStatisticsProvider.
        /// </summary>
        public AnalyticsProviderIndex(IProviderIndexBase p_IndexBase
                                    , ISearchIndexSummary p_SearchIndexSummary
                                    , IPipelineRunnerHandler p_PipelineRunnerHandler)
            : this(p_IndexBase
                , p_SearchIndexSummary
                , p_PipelineRunnerHandler
                , new IndexDatabasePropertiesFactory()
                , p_SearchIndexSummary as IIndexStatisticsProvider)
        { }

        internal AnalyticsProviderIndex(IProviderIndexBase p_IndexBase
                                                , ISearchIndexSummary p_SearchIndexSummary
                                                , IPipelineRunnerHandler p_PipelineRunnerHandler
                                                , IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory
                                                , IIndexStatisticsProvider p_IndexStatisticsProvider)
            : base(p_IndexBase, p_SearchIndexSummary, p_IndexStatisticsProvider)
        {
            // Only the two collaborators kept by this class are checked here; the remaining
            // arguments go straight to the base constructor.
            Precondition.NotNull(() => p_PipelineRunnerHandler);
            Precondition.NotNull(() => p_IndexDatabasePropertiesFactory);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
        }

        public override void Initialize()
        {
            // The fetcher factory shares the same pipeline runner handler used for cleanup
            // scheduling, and is set before base.Initialize is called.
            SetFieldFetcherFactory(new AnalyticsFieldFetcherFactory(m_PipelineRunnerHandler));

            base.Initialize();
        }

        public override void Refresh(IIndexable p_IndexableStartingPoint)
        {
            s_Logger.TraceEntering("Refresh");

            base.Refresh(p_IndexableStartingPoint);
            // A cleanup check follows every refresh, but the schedule pipeline decides whether
            // anything is actually removed.
            CleanIndex();

            s_Logger.TraceExiting("Refresh");
        }

        private void CleanIndex()
        {
            // The properties are built over PropertyStore, so the last cleanup date is kept with
            // the index between refreshes.
            IIndexDatabaseProperties indexProperties = m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(PropertyStore);

            DateTime lastCleanupDate = indexProperties.GetDateValue("lastCleanupDate");
            // Captured before the pipeline runs, so the cutoff is measured from when the check
            // started.
            DateTime now = DateTime.Now;

            var args = new CleanupIndexSchedulePipelineArgs()
                   {
                       LastCleanupDate = lastCleanupDate,
                   };

            // Processors read LastCleanupDate and may set ShouldPerformCleanup; if none does, the
            // flag keeps its bool default of false.
            m_PipelineRunnerHandler.RunPipeline(args);

            if (args.ShouldPerformCleanup)
            {
                s_Logger.Debug("The aldevelCleanupIndexPipeline determined cleanup should be performed, let's clean up the index.");

                // Example: with IndexDurationInDays = 30 and now at noon on some day, the cutoff
                // is noon 30 days earlier.
                base.CleanIndex(DateTimeUtilities.SubtractDays(now, IndexDurationInDays));

                // Written only after a cleanup, so the next schedule check measures elapsed time
                // from this run.
                indexProperties.SetDateValue("lastCleanupDate", DateTime.UtcNow);
            }
        }
    }
}
