// Stand-in for the host's Sitecore.Web.UI.Sheer.ClientPage: a shell page that records its response and runs dialog flows,
// calling the flow again with the dialog's result when Resume is given it (the browser's post back).
using System.Reflection;
using Sitecore.Pipelines;

namespace Sitecore.Web.UI.Sheer
{
    public class ClientPage : System.Web.UI.Page
    {
        private Pipeline m_Waiting;
        private ClientPipelineArgs m_WaitingArgs;

        public ClientResponse ClientResponse { get; } = new ClientResponse();

        public bool IsEvent { get; set; }

        public Pipeline Start(string pipelineName, ClientPipelineArgs args)
        {
            return Begin(new Pipeline(pipelineName, () => CorePipeline.Run(pipelineName, args)), args);
        }

        public Pipeline Start(object target, string methodName, ClientPipelineArgs args)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Begin(new Pipeline(methodName, () => method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { args })), args);
        }

        public Pipeline Start(object target, string methodName)
        {
            return Start(target, methodName, new ClientPipelineArgs());
        }

        /// <summary>Hands the dialog's result to the flow that waits for it and runs it again as a post back.</summary>
        public void Resume(string result)
        {
            var pipeline = m_Waiting;
            var args = m_WaitingArgs;
            if (pipeline == null) {
                return;
            }
            args.IsPostBack = true;
            args.Result = result;
            Begin(pipeline, args);
        }

        private Pipeline Begin(Pipeline pipeline, ClientPipelineArgs args)
        {
            args.Continue();
            m_Waiting = null;
            pipeline.Run();
            if (args.Suspended) {
                m_Waiting = pipeline;
                m_WaitingArgs = args;
            }
            return pipeline;
        }
    }
}
