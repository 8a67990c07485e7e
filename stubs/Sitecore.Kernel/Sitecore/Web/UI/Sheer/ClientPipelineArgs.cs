// Stand-in for the host's Sitecore.Web.UI.Sheer.ClientPipelineArgs: the arguments of a shell dialog pipeline; WaitForPostBack marks the run as waiting for the user's answer (Result).
using System.Collections.Specialized;
using Sitecore.Pipelines;

namespace Sitecore.Web.UI.Sheer
{
    public class ClientPipelineArgs : PipelineArgs
    {
        public ClientPipelineArgs()
            : this(new NameValueCollection())
        {
        }

        public ClientPipelineArgs(NameValueCollection parameters)
        {
            Parameters = parameters;
        }

        public NameValueCollection Parameters { get; private set; }

        public string Result { get; set; }

        public bool HasResult => !string.IsNullOrEmpty(Result) && Result != "undefined";

        public bool IsPostBack { get; set; }

        public bool CarryResultToNextProcessor { get; set; }

        public bool Suspended { get; private set; }

        public void WaitForPostBack()
        {
            Suspended = true;
        }

        /// <summary>Clears the wait before the run goes on (the page's post back).</summary>
        internal void Continue()
        {
            Suspended = false;
        }
    }
}
