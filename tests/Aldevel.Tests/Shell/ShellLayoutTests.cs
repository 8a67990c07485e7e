/*
 * Tests that build a throwaway site from the include configs and shell layouts of repository
 * parts, load it, and drive Sheer UI pages by dispatching messages. Each test acts on a shell
 * page, takes the url of the single command that action queues, opens it on a second ClientPage as
 * the dialog, dispatches more messages there and checks the wizard, its controls or the dialog's
 * response. InShell swaps the loaded site, domains, user and context client page for the test and
 * restores the site and page afterwards, so tests depend on that restore to see their own
 * configuration.
 */
using System;
using System.IO;
using System.Linq;
using Aldevel.SearchProvider.Applications.Shell.Controls;
using Aldevel.UI.Core.Rules.Macros;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;
using Sitecore.Shell.Applications.ContentManager;
using Sitecore.Text;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Xunit;

namespace Aldevel.Tests.Shell
{
    public class ShellLayoutTests
    {
        /// <summary>
        /// Walks up from the test binaries' directory to the first ancestor holding the admin
        /// application folder and treats that ancestor as the repository root.
        /// </summary>
        private static string Repository()
        {
            var repository = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(repository.FullName, "007_AldevelSearchProviderApplication")))
            {
                repository = repository.Parent;
            }
            return repository.FullName;
        }

        // The host's part: a site with the include configs and shell layouts of the given parts (the admin application's unless
        // named), as example/start.sh copies them.
        private static string CreateSite(params string[] p_Parts)
        {
            // A random name gives each call its own root, so sites built by different tests never
            // share or overwrite files.
            string root = Path.Combine(Path.GetTempPath(), "shell-" + Path.GetRandomFileName());
            // Created up front because Sitecore.config is written here even when no copied part
            // has an App_Config folder.
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            foreach (string source in (p_Parts.Length > 0 ? p_Parts : new[] { "007_AldevelSearchProviderApplication" }).Select(part => Path.Combine(Repository(), part)))
            {
                // The substrings are matched against the full path, so a file qualifies if either
                // name appears anywhere in it.
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories).Where(file => file.Contains("sitecore modules") || file.Contains("App_Config")))
                {
                    string target = Path.Combine(root, file.Substring(source.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
            // Written after the copy, so it replaces any copied Sitecore.config; its single domain
            // declares the admin user that InShell switches to.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"),
                "<sitecore><settings /><domains><domain name=\"sitecore\"><user name=\"admin\" administrator=\"true\" /></domain></domains></sitecore>");
            return root;
        }

        // Runs p_Action as the administrator on a shell page of a site of the given parts, then loads the previous site again.
        private static void InShell(Action<ClientPage> p_Action, params string[] p_Parts)
        {
            string previous = Factory.SiteRoot;
            var previousPage = Sitecore.Context.ClientPage;
            Factory.Load(CreateSite(p_Parts));
            // The domains of this site, not those an earlier test's config cached.
            DomainManager.Reset();
            try
            {
                // Runs as the administrator declared in the Sitecore.config written by CreateSite.
                using (new UserSwitcher("sitecore\\admin", true))
                {
                    var shell = new ClientPage();
                    // Made the context page so that dispatched messages and commands write their
                    // client commands into shell.ClientResponse.
                    Sitecore.Context.ClientPage = shell;
                    p_Action(shell);
                }
            }
            finally
            {
                Sitecore.Context.ClientPage = previousPage;
                // Returns to the earlier site only while its Sitecore.config still exists;
                // otherwise a fresh default site is built so later tests still have one loaded.
                Factory.Load(File.Exists(Path.Combine(previous, "App_Config", "Sitecore.config")) ? previous : CreateSite());
                DomainManager.Reset();
            }
        }

        [Fact]
        public void PostedMessage_RunsItsRegisteredCommand_WhoseWizardIsMadeFromItsLayoutAndMovesToItsNextPage()
        {
            InShell(shell =>
            {
                shell.Dispatch("aldevel:OpenCleanUpUnusedResourcesWizard");
                var dialog = new ClientPage();
                // Single() also checks that the message queued exactly one command; its url is the
                // wizard's dialog.
                var wizard = (CleanUpUnusedResourcesWizard)dialog.Open(shell.ClientResponse.Commands.Single().Attributes["url"]);

                // Leaves the first page; the asserts then expect the middle page with its button
                // relabelled.
                dialog.Dispatch("Next");

                Assert.Equal(new[] { "FirstPage", "CleanUpUnusedResourcesPage", "LastPage" }, wizard.Pages);
                Assert.Equal("CleanUpUnusedResourcesPage", wizard.Active);
                Assert.Equal("Clean up", wizard.NextButton.Header);
            });
        }

        [Fact]
        public void SpecificSecurityCacheWizard_ShowsTheEntityTypes_AndMovesToTheConfirmationForAnUnknownName()
        {
            InShell(shell =>
            {
                shell.Dispatch("aldevel:OpenUpdateSpecificSecurityCacheWizard");
                var dialog = new ClientPage();
                var wizard = (UpdateSpecificSecurityCacheWizard)dialog.Open(shell.ClientResponse.Commands.Single().Attributes["url"]);
                // The first Next reaches the page holding the entity fields, which are filled
                // before the second Next.
                dialog.Dispatch("Next");
                var types = (Combobox)dialog.FindControl("EntityDescriptorType");
                ((Edit)dialog.FindControl("EntityDescriptorName")).Value = "sitecore\\nobody";
                types.Value = "User";

                dialog.Dispatch("Next");

                Assert.Equal(new[] { "User", "Role" }, types.Items.Select(item => item.Header));
                Assert.Equal("UpdateSpecificSecurityCacheConfirmationPage", wizard.Active);
            });
        }

        [Fact]
        public void DateMacro_OpensItsDateSelector_WhichReturnsTheDateOnOK()
        {
            InShell(shell =>
            {
                // The stored value carries the time 10:15 UTC; the OK handler is expected to send
                // back the same day with the time zeroed and no zone suffix.
                new DateMacro().Execute(null, "date", new UrlString(), "20240315T101500Z");
                var dialog = new ClientPage();
                dialog.Open(shell.ClientResponse.Commands.Single().Attributes["url"]);

                dialog.Dispatch("OnOK");

                Assert.Equal("20240315T000000", dialog.ClientResponse.Commands.Single(command => command.Command == "SetDialogValue").Attributes["value"]);
            }, "021_AldevelUICore");
        }

        [Fact]
        public void OpenEditDataSourceMessage_OpensTheFieldEditorOfTheContextItem()
        {
            // A unique name keeps this in-memory database apart from those of other tests and
            // runs.
            var database = new Database("shell-datasource-" + Guid.NewGuid().ToString("N"));
            ItemDataFile.Load(database, Path.Combine(Repository(), "example", "site", "App_Data", "items.xml"));
            var about = database.GetItem("/sitecore/content/home/about");
            InShell(shell =>
            {
                // Context item and database are set only around the dispatch and cleared in
                // finally, so no later test sees them.
                Sitecore.Context.ContentDatabase = database;
                Sitecore.Context.Item = about;
                try
                {
                    shell.Dispatch("aldevel:OpenEditDataSource(id=" + about.ID + ",title=About)");
                }
                finally
                {
                    Sitecore.Context.ContentDatabase = null;
                    Sitecore.Context.Item = null;
                }

                // The field editor's options travel in the url's hdl parameter, which is parsed
                // back to check title and fields.
                var options = FieldEditorOptions.Parse(new UrlString(shell.ClientResponse.Commands.Single().Attributes["url"])["hdl"]);
                Assert.Equal("About", options.DialogTitle);
                Assert.Contains(options.Fields, field => field.FieldID == about.Fields["Title"].ID && field.ItemUri.ItemID == about.ID);
            }, "014_AldevelUIComponentsExperienceEdi");
        }
    }
}
