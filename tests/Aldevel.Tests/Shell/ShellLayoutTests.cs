/*
 * Runs the admin application's clean-up wizard the way its shell would. CreateSite copies the
 * application's shell layouts and include config into a temporary site and adds an administrator,
 * and the test loads that site. As that administrator, a shell page dispatches the wizard's
 * message, and a second page opens the URL the command returns. Moving to the next page then
 * checks the wizard's pages, active page and button. Whatever the outcome, the finally block
 * restores the previous site, domains and client page.
 */
using System;
using System.IO;
using System.Linq;
using Aldevel.SearchProvider.Applications.Shell.Controls;
using Sitecore.Configuration;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;
using Sitecore.Web.UI.Sheer;
using Xunit;

namespace Aldevel.Tests.Shell
{
    public class ShellLayoutTests
    {
        // The host's part: a site with the admin application's include config and shell layouts, as example/start.sh copies them.
        private static string CreateSite()
        {
            // Walks up from the base folder to the first ancestor holding the application's
            // folder. If none has it, Parent becomes null and part.FullName throws.
            var part = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(part.FullName, "007_AldevelSearchProviderApplication")))
            {
                part = part.Parent;
            }
            string source = Path.Combine(part.FullName, "007_AldevelSearchProviderApplication");
            string root = Path.Combine(Path.GetTempPath(), "shell-" + Path.GetRandomFileName());
            // Only files under "sitecore modules" or App_Config are copied, each keeping its path
            // relative to the application's folder.
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories).Where(file => file.Contains("sitecore modules") || file.Contains("App_Config")))
            {
                // The + 1 drops the separator after the source path, so Path.Combine treats the
                // rest as relative.
                string target = Path.Combine(root, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Written after the copy, so it replaces any copied Sitecore.config.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"),
                "<sitecore><settings /><domains><domain name=\"sitecore\"><user name=\"admin\" administrator=\"true\" /></domain></domains></sitecore>");
            return root;
        }

        [Fact]
        public void PostedMessage_RunsItsRegisteredCommand_WhoseWizardIsMadeFromItsLayoutAndMovesToItsNextPage()
        {
            // Saved before any change so the finally block can put them back.
            string previous = Factory.SiteRoot;
            var previousPage = Sitecore.Context.ClientPage;
            Factory.Load(CreateSite());
            // The domains of this site, not those an earlier test's config cached.
            DomainManager.Reset();
            try
            {
                using (new UserSwitcher("sitecore\\admin", true))
                {
                    var shell = new ClientPage();
                    Sitecore.Context.ClientPage = shell;
                    // Dispatching the message leaves exactly one command on the response, whose
                    // url attribute names the wizard's page.
                    shell.Dispatch("aldevel:OpenCleanUpUnusedResourcesWizard");
                    var dialog = new ClientPage();
                    // A separate page opens that URL, as a dialog would, and yields the wizard
                    // built from its layout.
                    var wizard = (CleanUpUnusedResourcesWizard)dialog.Open(shell.ClientResponse.Commands.Single().Attributes["url"]);

                    // Next moves from FirstPage to the clean-up page, whose next button is
                    // labelled "Clean up".
                    dialog.Dispatch("Next");

                    Assert.Equal(new[] { "FirstPage", "CleanUpUnusedResourcesPage", "LastPage" }, wizard.Pages);
                    Assert.Equal("CleanUpUnusedResourcesPage", wizard.Active);
                    Assert.Equal("Clean up", wizard.NextButton.Header);
                }
            }
            finally
            {
                Sitecore.Context.ClientPage = previousPage;
                // Falls back to a fresh site when the previous root has no Sitecore.config, as
                // HostWithUsers.Dispose does.
                Factory.Load(File.Exists(Path.Combine(previous, "App_Config", "Sitecore.config")) ? previous : CreateSite());
                DomainManager.Reset();
            }
        }
    }
}
