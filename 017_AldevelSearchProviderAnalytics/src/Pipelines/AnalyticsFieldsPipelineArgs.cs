/*
 * Carries the field list through the pipeline named aldevelAnalyticsFieldsPipeline: processors
 * such as AddBasicAnalyticsFieldsProcessor append to Fields, and the caller reads it afterwards.
 */
using Aldevel.AbstractLayer.FieldManagement;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;

namespace Aldevel.SearchProvider.Analytics.Pipelines
{
    public class AnalyticsFieldsPipelineArgs : AbstractAldevelPipelineArgs
    {
        private const string PIPELINE_NAME = "aldevelAnalyticsFieldsPipeline";
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<FieldInformation> Fields { get; private set; }

        public sealed override bool IsValid { get; set; }

        public sealed override string PipelineName { get; protected set; }

        public AnalyticsFieldsPipelineArgs()
        {
            s_Logger.TraceEntering("AnalyticsFieldsPipelineArgs");

            // Starts empty rather than null, so processors can call AddRange on it directly.
            Fields = new List<FieldInformation>();

            PipelineName = PIPELINE_NAME;
            // Args start valid. The name and validity are set here, and their overrides are
            // sealed, so subclasses cannot redefine them.
            IsValid = true;

            s_Logger.TraceExiting("AnalyticsFieldsPipelineArgs");
        }
    }
}
