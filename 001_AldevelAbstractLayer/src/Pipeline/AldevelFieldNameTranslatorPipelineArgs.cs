/*
 * Carries the input for the aldevelFieldNameTranslatorPipeline: a required index names builder and
 * field map, plus the field name to translate. The processor writes its result to OutputName. The
 * arguments start out valid, and the constructor fixes the pipeline name.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Pipelines;

namespace Aldevel.AbstractLayer.Pipeline
{
    public class AldevelFieldNameTranslatorPipelineArgs : AbstractAldevelPipelineArgs
    {
        /// <summary>
        /// Sealing these overrides keeps the constructor's assignments from dispatching to a
        /// subclass override.
        /// </summary>
        public override sealed bool IsValid { get; set; }

        public override sealed string PipelineName { get; protected set; }

        public IIndexNamesBuilder IndexNamesBuilder { get; set; }

        public IAldevelFieldMap FieldMap { get; set; }

        public string InputName { get; set; }

        /// <summary>
        /// Stays null until a processor runs with IsValid set.
        /// </summary>
        public string OutputName { get; set; }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_IndexNamesBuilder"/> is null</exception>
        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_AldevelFieldMap"/> is null</exception>
        public AldevelFieldNameTranslatorPipelineArgs(IIndexNamesBuilder p_IndexNamesBuilder, IAldevelFieldMap p_AldevelFieldMap)
        {
            Precondition.NotNull(p_IndexNamesBuilder, () => p_IndexNamesBuilder);
            Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);
            IndexNamesBuilder = p_IndexNamesBuilder;
            FieldMap = p_AldevelFieldMap;
            IsValid = true;
            PipelineName = "aldevelFieldNameTranslatorPipeline";
        }
    }
}
