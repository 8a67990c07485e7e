/*
 * Starts the host from a temporary site root and checks what the start leaves behind. The base
 * config holds a setting and an initialize pipeline with two recording processors. An include
 * config patches the setting and inserts a third processor between them. The plug-in's REST config
 * is copied from the repository into Modules/Aldevel. The processors log their labels into a
 * static list, so the test can check that the patched order ran. The test also checks the setting
 * value, a registered route, and that one log file in the log folder holds a line just written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Routing;
using Aldevel.Framework.Files;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs;
using Sitecore.Configuration;
using Sitecore.IO;
using Sitecore.Pipelines;
using Sitecore.Web;
using Xunit;

namespace Aldevel.Tests.Host
{
    public class HostStartTests
    {
        /// <summary>
        /// Static because the processors are created by the factory from config and the test holds
        /// no reference to them.
        /// </summary>
        public static readonly List<string> Runs = new List<string>();

        /// <summary>
        /// Public with a settable Label so the factory can create it by type name and fill Label
        /// from the Label element.
        /// </summary>
        public class RecordingProcessor
        {
            public string Label { get; set; }

            public void Process(PipelineArgs p_Args)
            {
                Runs.Add(Label);
            }
        }

        [Fact]
        public void Start_LoadsBaseModulesAndPatchedIncludeConfigs_RunsInitialize_AndLogsToTheLogFolder()
        {
            var root = Path.Combine(Path.GetTempPath(), "host-start-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config", "Include", "Aldevel"));
            Directory.CreateDirectory(Path.Combine(root, "App_Config", "Modules", "Aldevel"));
            // {0} takes the label; the assembly-qualified name lets the factory find the type in
            // the test assembly.
            var processor = "<processor type=\"" + typeof(RecordingProcessor).AssemblyQualifiedName + "\"><Label>{0}</Label></processor>";
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings><setting name=\"A\" value=\"base\" /></settings><pipelines><initialize>"
                + string.Format(processor, "first") + string.Format(processor, "last") + "</initialize></pipelines></sitecore>");
            // patch:attribute turns A's value into "patched", and patch:before puts the "middle"
            // processor ahead of the one labelled "last", giving first, middle, last.
            File.WriteAllText(Path.Combine(root, "App_Config", "Include", "Aldevel", "Test.Patch.config"), "<configuration xmlns:patch=\"" + Factory.PatchNamespace + "\"><sitecore>"
                + "<settings><setting name=\"A\"><patch:attribute name=\"value\">patched</patch:attribute></setting></settings><pipelines><initialize>"
                + string.Format(processor, "middle").Replace("<processor ", "<processor patch:before=\"processor[Label='last']\" ") + "</initialize></pipelines></sitecore></configuration>");
            // The plug-in's own config, as shipped, where the example site puts it for this host version (ConfigFolderPathResolver's).
            var repository = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder to the first ancestor that holds the plug-in's
            // include folder.
            while (!Directory.Exists(Path.Combine(repository.FullName, "App_Config", "Include", "Aldevel")))
            {
                repository = repository.Parent;
            }
            File.Copy(Path.Combine(repository.FullName, "App_Config", "Include", "Aldevel", "Aldevel.SearchProvider.Rest.config"), Path.Combine(root, "App_Config", "Modules", "Aldevel", "Aldevel.SearchProvider.Rest.config"));
            // The list is static, so it is cleared just before the start to hold only this run's
            // labels.
            Runs.Clear();

            HostStartModule.Start(root);

            Assert.Equal("patched", Settings.GetSetting("A"));
            Assert.Equal(new[] { "first", "middle", "last" }, Runs);
            Assert.NotNull(RouteTable.Routes["AldevelFieldsWebService"]);
            // The plug-in's log is the host's, in its log folder, where the diagnostic package takes the logs from.
            AldevelLogManager.GetLogger(typeof(HostStartTests)).Info("Started.");
            // Assert.Single needs exactly one log file written within a minute of now in the
            // mapped log folder.
            var logs = new LogsRetriever(new DirectoryInfoWrapper(FileUtil.MapPath(Settings.LogFolder))).GetLogsBetween(DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Contains("Started.", File.ReadAllText(Assert.Single(logs).FullName));
        }
    }
}
