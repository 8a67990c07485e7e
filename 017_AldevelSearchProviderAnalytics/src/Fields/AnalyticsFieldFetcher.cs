/*
 * Supplies field information by running the analytics fields pipeline with fresh args. It returns
 * whatever the processors added to args.Fields. Each call reruns the pipeline and yields a new
 * list.
 */
using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using System.Reflection;
using Aldevel.SearchProvider.Analytics.Pipelines;

namespace Aldevel.SearchProvider.Analytics.Fields
{
    public class AnalyticsFieldFetcher : IFieldFetcher
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        public AnalyticsFieldFetcher(IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(() => p_PipelineRunnerHandler);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        public IEnumerable<FieldInformation> ListFieldInformation()
        {
            var args = new AnalyticsFieldsPipelineArgs();
            m_PipelineRunnerHandler.RunPipeline(args);
            // Empty when no processor adds fields; the list is the one owned by the args.
            return args.Fields;
        }
    }
}
