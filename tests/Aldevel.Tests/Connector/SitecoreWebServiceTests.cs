/*
 * Runs the crawler-facing web service against an in-memory database. Each test gets a new
 * instance, whose constructor writes a temporary site root. That root's config defines a
 * "sitecore" domain with a crawler user and a "website" site over the test database, and the
 * constructor copies in the event handler include config before loading it. It then writes an item
 * data file with a Page template and a home item with two children, and loads it into the
 * database. The tests read items and fields, move or delete items and query the changed-items
 * history, and check the faults the service raises for bad credentials, an unknown database, a
 * missing item or a non-media item. Dispose reloads the site root that was current before the test
 * and resets the domains again.
 */
using System;
using System.IO;
using System.Linq;
using Aldevel.Connectors.Sitecore2.SitecoreWebService;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;
using Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions;
using Aldevel.Tests.Host;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Engines;
using Sitecore.Security.Domains;
using Xunit;

// The host stand-in's config, databases, domains and membership provider are process-wide: tests that load them must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Aldevel.Tests.Connector
{
    /// <summary>
    /// The web service as the crawler calls it, over a database built from a small data file, with the
    /// event handler registered by its include config.
    /// </summary>
    public class SitecoreWebServiceTests : IDisposable
    {
        /// <summary>
        /// The same name is the site's database in the written config and the database argument of
        /// every service call, so the two must stay equal.
        /// </summary>
        private const string DATABASE = "cn_master";
        private readonly Database m_Database = new Database(DATABASE);
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the site root from
        /// before the constructor's Factory.Load; Dispose reloads it.
        /// </summary>
        private readonly string m_PreviousRoot = Factory.SiteRoot;
        /// <summary>
        /// Created with the test instance and disposed last in Dispose, so it spans exactly one
        /// test.
        /// </summary>
        private readonly StandInProviders m_Providers = new StandInProviders();

        public SitecoreWebServiceTests()
        {
            // A random folder per instance, so no two tests write into the same site root.
            var root = Path.Combine(Path.GetTempPath(), "connector-" + Path.GetRandomFileName());
            var include = Path.Combine(root, "App_Config", "Include", "Aldevel");
            Directory.CreateDirectory(include);
            // Domain "sitecore", user "crawler" and password "secret" must match CreateService.
            // The site named "website" maps to DATABASE under /sitecore/content, and the tests
            // pass that name to GetItemDetails and GetChangedItems.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><domains><domain name=\"sitecore\"><user name=\"crawler\" password=\"secret\" /></domain></domains>"
                + "<sites><site name=\"website\" database=\"" + DATABASE + "\" language=\"en\" rootPath=\"/sitecore/content\" startItem=\"/home\" /></sites></sitecore>");
            // Placed under Include/Aldevel of the new root so that Factory.Load reads it along
            // with Sitecore.config.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Connector", "Aldevel.Connectors.SitecoreEventHandler.config"), Path.Combine(include, "Aldevel.Connectors.SitecoreEventHandler.config"));
            Factory.Load(root);
            // Reset after the load so domain state follows the config just loaded; Dispose repeats
            // this after restoring.
            DomainManager.Reset();

            // Builds a template field item whose own "Type" field names its field type, for
            // example field("Featured", "Checkbox") gives a field item typed Checkbox.
            Func<string, string, string> field = (p_Name, p_Type) => "<item name=\"" + p_Name + "\" template=\"" + TemplateIDs.TemplateField + "\"><field name=\"Type\">" + p_Type + "</field></item>";
            // The "Template field" template gets a Type field of its own, so field items can hold
            // their type. Page has Title, Featured, Related and Legacy. Home stores Featured "1",
            // Related pointing at a's ID, Legacy pointing at b's ID and an English Title
            // "Welcome", and a and b sit under home.
            File.WriteAllText(Path.Combine(root, "items.xml"), "<items><item name=\"sitecore\" template=\"" + TemplateIDs.Folder + "\"><item name=\"templates\" template=\"" + TemplateIDs.Folder + "\">"
                + "<item name=\"Template field\" id=\"" + TemplateIDs.TemplateField + "\" template=\"" + TemplateIDs.Template + "\"><item name=\"Data\" template=\"" + TemplateIDs.TemplateSection + "\">" + field("Type", "Single-Line Text") + "</item></item>"
                + "<item name=\"Page\" template=\"" + TemplateIDs.Template + "\"><item name=\"Content\" template=\"" + TemplateIDs.TemplateSection + "\">"
                + field("Title", "Single-Line Text") + field("Featured", "Checkbox") + field("Related", "Multilist") + field("Legacy", "Old Picker")
                + "</item></item></item><item name=\"content\" template=\"" + TemplateIDs.Folder + "\"><item name=\"home\" template=\"/sitecore/templates/Page\">"
                + "<field name=\"Featured\">1</field><field name=\"Related\">{A1DE0000-0000-0000-0000-00000000000A}</field><field name=\"Legacy\">{A1DE0000-0000-0000-0000-00000000000B}</field><field name=\"Title\" language=\"en\">Welcome</field>"
                + "<item name=\"a\" id=\"{A1DE0000-0000-0000-0000-00000000000A}\" template=\"/sitecore/templates/Page\" /><item name=\"b\" id=\"{A1DE0000-0000-0000-0000-00000000000B}\" template=\"/sitecore/templates/Page\" />"
                + "</item></item></item></items>");
            // Items refer to templates by path or ID, so the templates precede the content in the
            // file.
            ItemDataFile.Load(m_Database, Path.Combine(root, "items.xml"));
        }

        /// <summary>The config, domains and membership and role providers in place before come back.</summary>
        public void Dispose()
        {
            Factory.Load(m_PreviousRoot);
            DomainManager.Reset();
            m_Providers.Dispose();
        }

        /// <summary>
        /// A null password gives null credentials, which is the missing-credentials case; any other
        /// value logs in as crawler.
        /// </summary>
        private static SitecoreWebService CreateService(string p_Password)
        {
            return new SitecoreWebService { AuthorizationHeader = new AuthorizationHeader { Credentials = p_Password == null ? null : new SitecoreCredentials("sitecore", "crawler", p_Password) } };
        }

        /// <summary>
        /// Service faults arrive wrapped in AldevelSoapException, so the inner exception is what
        /// gets type-checked; if nothing is thrown, Assert.Throws fails the test.
        /// </summary>
        private static Exception FaultOf(Action p_Call)
        {
            return Assert.Throws<AldevelSoapException>(p_Call).InnerException;
        }

        [Fact]
        public void Items_AreReadWithTheirFieldsConvertedByType()
        {
            var service = CreateService("secret");

            var home = service.GetItem(DATABASE, "/sitecore/content/home");
            // The service returns the ID in Guid.ToString form, lower-case and hyphenated without
            // braces.
            Assert.Equal(m_Database.GetItem("/sitecore/content/home").ID.Guid.ToString(), home.ID);
            // Children come back in data file order, a then b.
            Assert.Equal(new[] { "a", "b" }, service.GetSubItems(DATABASE, "/sitecore/content/home").Select(item => item.Name));
            Assert.True(home.HasChildren);

            // Fields are keyed by name so each can be checked by the type the service converted it
            // to.
            var fields = service.GetItemDetails("website", DATABASE, home.ID, "en", -1).Fields.ToDictionary(field => field.Name, field => field.Value);
            // Single-Line Text gives a custom field carrying the raw string.
            Assert.Equal("Welcome", Assert.IsType<ContentCustomField>(fields["Title"]).StringValue);
            // The Checkbox value "1" is converted to the boolean true.
            Assert.Equal(true, Assert.IsType<ContentSystemObjectField>(fields["Featured"]).Value);
            // The Multilist's braced upper-case ID comes back as a reference in lower-case,
            // brace-less form.
            Assert.Equal("a1de0000-0000-0000-0000-00000000000a", Assert.IsType<ContentMultilistField>(fields["Related"]).References.Single().ID);
            // The Old Picker value keeps the stored form, braces and upper case included.
            Assert.Equal("{A1DE0000-0000-0000-0000-00000000000B}", Assert.IsType<ContentLookupField>(fields["Legacy"]).TargetID);
        }

        [Fact]
        public void MovingAnItem_RecordsAHistoryEntry_ThatChangedItemsReturns()
        {
            var home = m_Database.GetItem("/sitecore/content/home");
            var moved = m_Database.GetItem("/sitecore/content/home/b");

            // b moves under a, so its path becomes /sitecore/content/home/a/b.
            moved.MoveTo(m_Database.GetItem("/sitecore/content/home/a"));

            // A window of one minute either side of now captures the move just made.
            var change = CreateService("secret").GetChangedItems("website", DATABASE, "/sitecore/content/home", DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)).Single();
            // Here the ID is in ID.ToString form, unlike the Guid form that GetItem returns.
            Assert.Equal(moved.ID.ToString(), change.ItemID);
            Assert.Equal((int)HistoryAction.Moved, change.Action);
            // The entry keeps the path from before the move.
            Assert.Equal("/sitecore/content/home/b", change.Path);
            // The new parent's subtree yields nothing, so the entry is matched only under the old
            // location.
            Assert.Empty(CreateService("secret").GetChangedItems("website", DATABASE, "/sitecore/content/home/a", DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)));
        }

        [Fact]
        public void DeletingAnItem_RecordsADeletion_ThatChangedItemsReturns()
        {
            var deleted = m_Database.GetItem("/sitecore/content/home/b");

            // b has no children, so exactly one item is removed.
            deleted.Delete();

            var change = CreateService("secret").GetChangedItems("website", DATABASE, "/sitecore/content/home", DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)).Single();
            Assert.Equal(deleted.ID.ToString(), change.ItemID);
            Assert.Equal((int)HistoryAction.Deleted, change.Action);
        }

        [Fact]
        public void InvalidOrMissingCredentials_AreRefused()
        {
            // A wrong password and absent credentials are refused with the same fault type.
            Assert.IsType<SitecoreWebServiceInvalidCredentialException>(FaultOf(() => CreateService("wrong").GetItem(DATABASE, "/sitecore/content/home")));
            Assert.IsType<SitecoreWebServiceInvalidCredentialException>(FaultOf(() => CreateService(null).GetItem(DATABASE, "/sitecore/content/home")));
        }

        [Fact]
        public void UnknownDatabase_MissingItem_AndNonMediaItem_AreReported()
        {
            var service = CreateService("secret");

            // An unknown database name is reported before any path lookup.
            Assert.IsType<SitecoreWebServiceDatabaseNotFoundException>(FaultOf(() => service.GetItem("nowhere", "/sitecore/content/home")));
            Assert.IsType<SitecoreWebServiceItemNotFoundOrAccessDeniedException>(FaultOf(() => service.GetSubItems(DATABASE, "/sitecore/content/none")));
            // The home item exists but is not a media item, so its URI path is refused.
            Assert.IsType<SitecoreWebServiceNotAMediaItemException>(FaultOf(() => service.GetBinaryDataAtUri(m_Database.GetItem("/sitecore/content/home").Uri.Path)));
        }
    }
}
