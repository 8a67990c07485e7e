// Stand-in for the host's Sitecore.Pipelines.CorePipeline: runs the processors a pipeline has in the host config, in order, until one aborts.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using Sitecore.Configuration;

namespace Sitecore.Pipelines
{
    public class CorePipeline
    {
        private readonly string m_Name;

        /// <summary>A configured pipeline, as CorePipelineFactory hands it out.</summary>
        public CorePipeline(string name)
        {
            m_Name = name;
        }

        public void Run(PipelineArgs args)
        {
            Run(m_Name, args, false);
        }

        // One instance per configured processor node; a config reload makes new nodes, hence new processors.
        private static readonly ConditionalWeakTable<XmlNode, object> s_Processors = new ConditionalWeakTable<XmlNode, object>();

        public static void Run(string pipelineName, PipelineArgs args)
        {
            Run(pipelineName, args, true);
        }

        public static void Run(string pipelineName, PipelineArgs args, bool failIfNotExists)
        {
            var pipeline = Factory.GetConfigNode("pipelines/" + pipelineName) ?? Factory.GetConfigNode("pipelines/group/pipelines/" + pipelineName)
                ?? Factory.GetConfigNode("processors/" + pipelineName);
            if (pipeline == null)
            {
                if (failIfNotExists)
                {
                    throw new InvalidOperationException("Could not find the pipeline: " + pipelineName);
                }
                return;
            }
            foreach (var node in pipeline.ChildNodes.OfType<XmlElement>().Where(node => node.LocalName == "processor"))
            {
                Invoke(node, GetInstance(node), node.HasAttribute("method") ? node.GetAttribute("method") : "Process", args);
                if (args.Aborted)
                {
                    break;
                }
            }
        }

        /// <summary>The object a configured node creates, made once per node.</summary>
        public static object GetInstance(XmlElement node)
        {
            return s_Processors.GetValue(node, key => Factory.CreateObject(key, true));
        }

        /// <summary>Calls the configured method of a processor or handler with the given arguments.</summary>
        public static void Invoke(XmlElement node, object target, string methodName, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(candidate => candidate.Name == methodName && candidate.GetParameters().Length == args.Length
                    && candidate.GetParameters().Select((parameter, index) => args[index] == null || parameter.ParameterType.IsInstanceOfType(args[index])).All(ok => ok));
            if (method == null)
            {
                throw new InvalidOperationException("Could not find the method " + methodName + " of " + node.OuterXml);
            }
            Factory.Call(() => method.Invoke(target, args));
        }
    }
}
