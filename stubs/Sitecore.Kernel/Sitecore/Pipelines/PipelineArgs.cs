// Stand-in for the host's Sitecore.Pipelines.PipelineArgs: the arguments a pipeline hands to each processor; a processor may abort the run.
using System;
using Sitecore.Collections;

namespace Sitecore.Pipelines
{
    public class PipelineArgs : EventArgs
    {
        public bool Aborted { get; private set; }

        public string Message { get; set; }

        public SafeDictionary<string, object> CustomData { get; } = new SafeDictionary<string, object>();

        public void AbortPipeline()
        {
            Aborted = true;
        }
    }
}
