/*
 * Creates AnalyticsIndexOperations with a new pipeline runner handler and an AnalyticsLinkFactory,
 * so each call returns an independently wired instance.
 */
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Analytics.Documents;

namespace Aldevel.SearchProvider.Analytics
{
    public class AnalyticsIndexOperationsFactory : IAldevelIndexOperationsFactory
    {
        public IAldevelIndexOperations CreateAldevelIndexOperations()
        {
            return new AnalyticsIndexOperations(new PipelineRunnerHandler(new PipelineRunner()), new AnalyticsLinkFactory());
        }
    }
}
