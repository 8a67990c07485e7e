// Stand-in for the host's application start: an HTTP module that loads the host config, sets the log file and runs the initialize pipeline once, then the request pipelines on each request.
using System;
using System.IO;
using System.Web;
using Sitecore.Configuration;
using Sitecore.IO;
using Sitecore.Pipelines;
using Sitecore.Pipelines.HttpRequest;
using Sitecore.Pipelines.PreprocessRequest;

namespace Sitecore.Web
{
    public class HostStartModule : IHttpModule
    {
        private static readonly object s_Lock = new object();
        private static bool s_Started;

        /// <summary>
        /// The host's start: loads the config of the site at <paramref name="siteRoot"/>, logs to a file named after the day of the start in its log folder
        /// (the LogFolder setting) from then on, and runs the initialize pipeline.
        /// </summary>
        public static void Start(string siteRoot)
        {
            Factory.Load(siteRoot);
            string logFolder = FileUtil.MapPath(Settings.LogFolder);
            Directory.CreateDirectory(logFolder);
            log4net.LogManager.LogFile = Path.Combine(logFolder, "log." + DateTime.Now.ToString("yyyyMMdd") + ".txt");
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
