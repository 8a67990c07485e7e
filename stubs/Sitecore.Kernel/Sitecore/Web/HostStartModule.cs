// Stand-in for the host's application start: an HTTP module that loads the host config and runs the initialize pipeline once, then the request pipelines on each request.
using System;
using System.Web;
using Sitecore.Configuration;
using Sitecore.Pipelines;
using Sitecore.Pipelines.HttpRequest;
using Sitecore.Pipelines.PreprocessRequest;

namespace Sitecore.Web
{
    public class HostStartModule : IHttpModule
    {
        private static readonly object s_Lock = new object();
        private static bool s_Started;

        /// <summary>The host's start: loads the config of the site at <paramref name="siteRoot"/> and runs the initialize pipeline.</summary>
        public static void Start(string siteRoot)
        {
            Factory.Load(siteRoot);
            CorePipeline.Run("initialize", new PipelineArgs(), false);
        }

        public void Init(HttpApplication application)
        {
            lock (s_Lock)
            {
                if (!s_Started)
                {
                    Start(HttpRuntime.AppDomainAppPath);
                    s_Started = true;
                }
            }
            application.BeginRequest += OnBeginRequest;
        }

        private static void OnBeginRequest(object sender, EventArgs e)
        {
            var context = ((HttpApplication)sender).Context;
            CorePipeline.Run("preprocessRequest", new PreprocessRequestArgs(context), false);
            CorePipeline.Run("httpRequestBegin", new HttpRequestArgs(context), false);
        }

        public void Dispose()
        {
        }
    }
}
