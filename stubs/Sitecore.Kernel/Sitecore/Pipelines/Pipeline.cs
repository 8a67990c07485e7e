// Stand-in for the host's Sitecore.Pipelines.Pipeline: one started run of a shell (client) pipeline, by name or by a method of an object.
using System;

namespace Sitecore.Pipelines
{
    public class Pipeline
    {
        public Pipeline(string name, Action run)
        {
            Name = name;
            Run = run;
        }

        public string Name { get; private set; }

        /// <summary>Runs (again) what the pipeline stands for.</summary>
        public Action Run { get; private set; }
    }
}
