/*
 * Runs as a step of the post-item-processing pipeline, tagging each processed item's metadata with
 * the version of the assembly holding this code, then marking the arguments valid.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;

namespace Aldevel.SearchProvider.Processors {
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Test framework compatibility")]
    public class AddAldevelVersionTag : IProcessor<AldevelPostItemProcessingPipelineArgs> {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public const string ALDEVEL_VERSION_METADATA = "aldevel_version";

        public void Process(AldevelPostItemProcessingPipelineArgs p_Args) {
            s_Logger.TraceEntering("Process");
            // GetExecutingAssembly resolves to the search provider assembly itself, so the tag
            // reports the provider's version rather than the host application's.
            p_Args.AldevelItem.Metadata.Add(ALDEVEL_VERSION_METADATA, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            p_Args.IsValid = true;
            s_Logger.TraceExiting("Process");
        }
    }
}
