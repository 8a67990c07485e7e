/*
 * A pipeline step that converts a field name to the Aldevel format in place on the arguments.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;

namespace Aldevel.SearchProvider.Processors {
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Test framework compatibility")]
    public class FieldNameConverterProcessor : IProcessor<AldevelFieldConverterPipelineArgs> {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Process(AldevelFieldConverterPipelineArgs p_Args) {
            s_Logger.TraceEntering("FieldNameConverterProcessor");
            // Invalid args, such as those SkipMetadataNamesProcessor marks for metadata or special
            // fields, keep their original name.
            if (p_Args.IsValid) {
                s_Logger.Trace("Execute ConvertFieldName");
                // Overwrites FieldName, so later steps see only the translated name.
                p_Args.FieldName = p_Args.FieldNameTranslator.TranslateToAldevelFormat(p_Args.FieldName);
            }
            s_Logger.TraceExiting("FieldNameConverterProcessor");
        }
    }
}
