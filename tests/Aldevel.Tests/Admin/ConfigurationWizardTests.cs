using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Applications.Shell.Controls;
using Aldevel.SearchProvider.Applications.Shell.Installation;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Tests.Provider;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Sitecore.Install.Framework;
using Sitecore.Jobs;
using Sitecore.Jobs.AsyncUI;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Xunit;

namespace Aldevel.Tests.Admin
{
    /// <summary>
    /// The admin application's wizards and dialogs, opened from their layouts (007's sitecore modules/Shell) by the host stand-in's
    /// shell, in a host pointing the plug-in at the cloud replacement (which grants no licence) whose users the stand-in's membership
    /// provider checks. The wizards write below the running application's folder (App_Config/Include/Aldevel); what they wrote, the
    /// config, the licence manager, the critical errors and the membership provider in place before come back on Dispose.
    /// </summary>
    public class ConfigurationWizardTests : IDisposable
    {
        private static readonly string s_Include = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Config", "Include", "Aldevel");
        private static readonly FieldInfo s_LicenseManager = typeof(LicenseManagerSingleton).GetField("s_LicenseManager", BindingFlags.Static | BindingFlags.NonPublic);

        private readonly bool m_AppConfigExisted = Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Config"));
        private readonly object m_PreviousLicenseManager = s_LicenseManager.GetValue(null);
        private readonly ProviderHost m_Host = new ProviderHost();
        private readonly string m_Repository;

        public ConfigurationWizardTests()
        {
            var repository = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(repository.FullName, "007_AldevelSearchProviderApplication")))
            {
                repository = repository.Parent;
            }
            m_Repository = repository.FullName;
            string source = Path.Combine(m_Repository, "007_AldevelSearchProviderApplication", "sitecore modules", "Shell");
            foreach (string file in Directory.GetFiles(source, "*.xml", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Factory.SiteRoot, "sitecore modules", "Shell", file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Directory.CreateDirectory(s_Include);
            s_LicenseManager.SetValue(null, null);
        }

        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(s_Include, "*.Custom.config*"))
            {
                File.Delete(file);
            }
            if (!m_AppConfigExisted)
            {
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Config"), true);
            }
            // The jobs the forms started (the clean-up) end before the host goes: they write to the index's properties in the core database.
            // The host lists a finished job until it starts another, and an index skips its setup while an install job is listed: one
            // more job, doing nothing, makes it forget the post-installation step's.
            JobManager.Start(new JobOptions("forget finished jobs", "Test", "shell", this, "GetHashCode"));
            for (int wait = 0; wait < 200 && JobManager.GetJobs().Any(job => !job.IsDone); wait++)
            {
                Thread.Sleep(50);
            }
            // The licence refusals the forms met are forgotten, as after a restart.
            CriticalExceptionHandler.Instance.ResetDelay();
            m_Host.Dispose();
            s_LicenseManager.SetValue(null, m_PreviousLicenseManager);
            Sitecore.Context.ClientPage = null;
        }

        private static T Field<T>(object p_Control, string p_Name)
        {
            return (T) p_Control.GetType().GetField(p_Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_Control);
        }

        private static XmlNode ReadNode(string p_File, string p_Name)
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(s_Include, p_File));
            return document.SelectSingleNode("//" + p_Name);
        }

        [Fact]
        public void CredentialsWizard_WritesTheUserIntoTheCustomConfig_AndEncryptsThePassword()
        {
            // An installed (activated) plug-in: its Custom.config stands beside the other include configs.
            File.Copy(Path.Combine(m_Repository, "App_Config", "Include", "Aldevel", "Aldevel.SearchProvider.Custom.config.example"), Path.Combine(s_Include, "Aldevel.SearchProvider.Custom.config"));
            var page = (ConfigureSitecoreCredentialsWizardFormPage) new ClientPage().Open("control:AldevelConfigureSitecoreCredentialsWizardFormPage");
            Field<Edit>(page, "SitecoreUsernameEdit").Value = "sitecore\\admin";
            Field<Edit>(page, "SitecorePasswordEdit").Value = "b";

            Assert.True(page.ActivePageChangingToNextPage());

            Assert.Equal("sitecore\\admin", ReadNode("Aldevel.SearchProvider.Custom.config", "sitecoreUsername").InnerText);
            string password = ReadNode("Aldevel.SearchProvider.Custom.config", "sitecorePassword").InnerText;
            Assert.NotEqual("b", password);
            Assert.Equal("b", new ConfigurationValueEncrypter().Decrypt(password));
        }

        [Fact]
        public void FarmNameWizard_StaysAndShowsTheMessage_WhenTheFarmNameIsBlank()
        {
            var page = (ConfigureFarmNameWizardFormPage) new ClientPage().Open("control:AldevelConfigureFarmNameWizardFormPage");
            Field<Edit>(page, "FarmNameEdit").Value = "   ";

            Assert.False(page.ActivePageChangingToNextPage());

            Assert.True(Field<Literal>(page, "EnterFarmNameMessageLiteral").Visible);
            // Without a Custom.config the wizard works on the example file, which holds no farm name.
            Assert.Null(ReadNode("Aldevel.SearchProvider.Custom.config.example", "farmName"));
        }

        [Fact]
        public void FarmNameWizard_StaysAndShowsTheError_WhenTheFileCannotBeWritten()
        {
            var page = (ConfigureFarmNameWizardFormPage) new ClientPage().Open("control:AldevelConfigureFarmNameWizardFormPage");
            File.Delete(Path.Combine(s_Include, "Aldevel.SearchProvider.Custom.config.example"));
            Field<Edit>(page, "FarmNameEdit").Value = "farm";

            Assert.False(page.ActivePageChangingToNextPage());

            Assert.True(Field<Literal>(page, "ConfigurationFileUpdateErrorLiteral").Visible);
        }

        private class TaskOutput : ITaskOutput
        {
        }

        // Runs the post-installation step in a job of the category given, and returns what the job asked the shell page.
        private static string[] RunPostInstallationStep(string p_Category)
        {
            var job = JobManager.Start(new JobOptions("post step", p_Category, "shell", new AldevelSearchProviderPostInstallationStep(), "Run", new object[] { new TaskOutput(), new NameValueCollection() }));
            while (!job.IsDone)
            {
                Thread.Sleep(50);
            }
            var page = new ClientPage();
            Sitecore.Context.ClientPage = page;
            for (IMessage message = job.MessageQueue.GetMessage(); message != null; message = job.MessageQueue.GetMessage())
            {
                message.Execute();
            }
            return page.ClientResponse.Commands.Where(command => command.Command == "SendMessage").Select(command => command.Attributes["message"]).ToArray();
        }

        [Fact]
        public void PostInstallationStep_OpensTheWizard_InAnInstallJob_WhenTheLicenceIsMissing()
        {
            Assert.Empty(RunPostInstallationStep("Other"));
            Assert.Equal(new[] { "aldevel:OpenPostInstallationWizard" }, RunPostInstallationStep("Install"));
        }

        [Fact]
        public void LicenseDialog_ShowsNoLicense_WhenTheCloudRefusesIt()
        {
            var page = new ClientPage();
            page.Open("control:AldevelLicenseDialog");

            var information = page.Controls.OfType<LicenseInformation>().Single();
            Assert.True(Field<Border>(information, "InvalidLicensePanel").Visible);
            Assert.Equal("No license", Field<Literal>(information, "InvalidLicenseLiteral").Text);
            Assert.False(Field<Border>(information, "LicenseInformationPanel").Visible);
        }

        [Fact]
        public void CleanUpWizard_DeletesTheUnusedFieldsOfTheOrganization_ThroughTheIndexCommunication()
        {
            m_Host.Organization.Fields["funused12345"] = new JObject { ["name"] = "funused12345", ["type"] = "STRING" };
            var page = (CleanUpUnusedResourcesWizardFormPage) new ClientPage().Open("control:AldevelCleanUpUnusedResourcesWizardFormPage");

            Assert.True(page.ActivePageChangingToNextPage());

            for (int wait = 0; wait < 200 && m_Host.Organization.Fields.ContainsKey("funused12345"); wait++)
            {
                Thread.Sleep(50);
            }
            Assert.False(m_Host.Organization.Fields.ContainsKey("funused12345"));
        }
    }
}
