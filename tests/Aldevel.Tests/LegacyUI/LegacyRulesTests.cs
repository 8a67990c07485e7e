/*
 * Tests the older rules engine and the legacy UI's getChromeData processor. Rule XML refers to
 * condition definition items added to a throwaway database, each storing its condition type's
 * name. RulesHelper parses the XML into rules and turns them into query text through a search
 * context. That context's index uses the Aldevel field map and formatter, and its session throws
 * if a query is run. Context.ContentDatabase is set only around the calls that need it and cleared
 * afterwards. WithLegacyUiConfig loads a temporary host config with the UI's include config and
 * reloads the previous one afterwards. EnsureHostConfig loads an empty config when none is loaded.
 */
using System;
using System.IO;
using System.Linq;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.SearchService;
using Aldevel.SearchProvider;
using Aldevel.UI;
using Aldevel.UI.Helpers;
using Aldevel.UI.PipelineProcessors.GetChromeData;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.ContentSearch.Security;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Pipelines;
using Sitecore.Pipelines.GetChromeData;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using Xunit;

namespace Aldevel.Tests.LegacyUI
{
    /// <summary>
    /// The older rules engine (013) turning filter rules into query text through the provider's
    /// queryable (008, 043), and the legacy UI's getChromeData processor as the host runs it.
    /// </summary>
    public class LegacyRulesTests
    {
        /// <summary>
        /// Operator item IDs that conditions name through their operatorid attribute.
        /// </summary>
        private const string EQUALS = "{10537C58-1684-4CAB-B4C0-40C10907CE31}";
        private const string GREATER_THAN = "{B88CD556-082E-4385-BB76-E4D1B565F290}";

        /// <summary>A condition no wrapper knows.</summary>
        public class UnknownCondition<T> : WhenCondition<T> where T : RuleContext
        {
            /// <summary>
            /// The result does not matter; only that no wrapper knows this type.
            /// </summary>
            protected override bool Execute(T p_RuleContext) => true;
        }

        /// <summary>
        /// The item's template is a random ID, and its Type field names the condition class.
        /// Returns the braced ID string that a condition's id attribute refers to.
        /// </summary>
        private static string Definition(Database p_Database, Type p_Type)
        {
            Item item = p_Database.AddItem(new Item(ID.NewID, "condition", ID.NewID, ID.Null, p_Database));
            item["Type"] = p_Type.AssemblyQualifiedName;
            return item.ID.ToString();
        }

        /// <summary>
        /// Each rule gets a fresh uid; the name is what rules and validation errors are identified
        /// by.
        /// </summary>
        private static string Rule(string p_Name, string p_Conditions) =>
            "<rule uid='" + ID.NewID + "' name='" + p_Name + "'><conditions>" + p_Conditions + "</conditions></rule>";

        [Fact]
        public void FilterRules_BecomeTheQueryTextOfTheProvidersQueryable()
        {
            var database = new Database("legacy-rules-" + Guid.NewGuid().ToString("N"));
            string whenField = Definition(database, typeof(Sitecore.Rules.Conditions.FieldConditions.WhenField<>));
            string numerical = Definition(database, typeof(Aldevel.UI.Core.Rules.Conditions.NumericalFieldCondition<>));
            // Rule "news" is title equals News and not lang equals fr, and rule "price" is price
            // greater than 3.
            string xml = "<ruleset>" +
                Rule("news", "<and><condition id='" + whenField + "' uid='1' fieldname='title' operatorid='" + EQUALS + "' value='News' />" +
                    "<not><condition id='" + whenField + "' uid='2' fieldname='lang' operatorid='" + EQUALS + "' value='fr' /></not></and>") +
                Rule("price", "<condition id='" + numerical + "' uid='3' fieldname='price' operatorid='" + GREATER_THAN + "' value='3' />") +
                "</ruleset>";
            var helper = new RulesHelper();
            // The content database is set only for query building, as in the next test, and
            // cleared right after so that later tests do not see it.
            Sitecore.Context.ContentDatabase = database;

            var rules = helper.ParseRules(new DatabaseWrapper(database), xml).ToList();
            string query = helper.GetQueryExpression(rules, SearchContext());
            Sitecore.Context.ContentDatabase = null;

            Assert.Equal(new[] { "news", "price" }, rules.Select(rule => rule.Name));
            // Each condition is parenthesized and the conditions are joined by spaces. Title stays
            // @title, while lang and price appear as @flang and @fprice.
            Assert.Equal("(@title==\"News\") (NOT (@flang==\"fr\")) (@fprice>3)", query);
        }

        [Fact]
        public void UnsupportedCondition_IsReportedUnderItsRuleAndMatchesNothing()
        {
            var database = new Database("legacy-rules-" + Guid.NewGuid().ToString("N"));
            string xml = "<ruleset>" + Rule("odd", "<condition id='" + Definition(database, typeof(UnknownCondition<>)) + "' uid='1' />") + "</ruleset>";
            var helper = new RulesHelper();
            var rules = helper.ParseRules(new DatabaseWrapper(database), xml).ToList();
            var report = new ErrorReport();

            new RulesValidator(LocalizedStringFetcherFactory.GetDefault()).ValidateFilterRules(report, rules);

            // The single error is a group titled with the rule's name and holds one message for
            // its condition.
            var group = Assert.IsType<ErrorReport.MessageGroup>(Assert.Single(report.Errors));
            Assert.Equal("odd", group.Text);
            Assert.Equal("The rule condition is not supported", Assert.Single(group.GroupMessages).Text);
            Sitecore.Context.ContentDatabase = database;
            // The unsupported condition's rule becomes "NOT @sysuri".
            Assert.Equal("NOT @sysuri", helper.GetQueryExpression(rules, SearchContext()));
            Sitecore.Context.ContentDatabase = null;
        }

        [Fact]
        public void GetChromeData_FlagsARenderingWhoseParametersTemplateInheritsAComponentTemplate_ForDeferredRefresh()
        {
            var database = new Database("legacy-chrome-" + Guid.NewGuid().ToString("N"));
            // The component template takes the fixed facet parameters ID that the processor looks
            // for among base templates.
            Item component = database.AddItem(new Item(new ID(SitecoreIDs.Templates.FACET_PARAMETERS), "facet parameters", TemplateIDs.Template, ID.Null, database));
            Item parameters = database.AddItem(new Item(ID.NewID, "parameters", TemplateIDs.Template, ID.Null, database));
            // parameters inherits the component template through its base template field.
            parameters[FieldIDs.BaseTemplate] = component.ID.ToString();
            Item rendering = database.AddItem(new Item(ID.NewID, "Rendering", TemplateIDs.Template, ID.Null, database));
            Item data = database.AddItem(new Item(ID.NewID, "Data", TemplateIDs.TemplateSection, rendering.ID, database));
            // Gives the Rendering template a "Parameters Template" field, so facet below can store
            // a value in it.
            database.AddItem(new Item(ID.NewID, "Parameters Template", TemplateIDs.TemplateField, data.ID, database));
            Item facet = database.AddItem(new Item(ID.NewID, "facet", rendering.ID, ID.Null, database));
            facet["Parameters Template"] = parameters.ID.ToString();
            Item other = database.AddItem(new Item(ID.NewID, "text", ID.NewID, ID.Null, database));
            var facetArgs = new GetChromeDataArgs("rendering", null);
            // The facet's ID is given in 32-digit form without hyphens and the other item's in
            // braced form, so both forms are looked up.
            facetArgs.ChromeData.Custom[GetAldevelComponentChromeData.RENDERING_ID_KEY] = facet.ID.Guid.ToString("N");
            var otherArgs = new GetChromeDataArgs("rendering", null);
            otherArgs.ChromeData.Custom[GetAldevelComponentChromeData.RENDERING_ID_KEY] = other.ID.ToString();
            Sitecore.Context.ContentDatabase = database;

            // No databases are added to the config; the pipeline uses the context content database
            // set above.
            WithLegacyUiConfig("", () =>
            {
                CorePipeline.Run("getChromeData", facetArgs);
                CorePipeline.Run("getChromeData", otherArgs);
            });
            Sitecore.Context.ContentDatabase = null;

            // Only the rendering whose parameters template inherits the component template is
            // flagged.
            Assert.Equal(true, facetArgs.ChromeData.Custom[GetAldevelComponentChromeData.DEFER_REFRESH_KEY]);
            Assert.False(otherArgs.ChromeData.Custom.ContainsKey(GetAldevelComponentChromeData.DEFER_REFRESH_KEY));
        }

        /// <summary>
        /// Runs p_Action on a host whose config has the legacy UI's include config where the example site has it, and the databases
        /// given (a data file /App_Data/items.xml holds the example's items); the config loaded before comes back after.
        /// </summary>
        internal static void WithLegacyUiConfig(string p_Databases, Action p_Action)
        {
            string previous = Factory.SiteRoot;
            var repository = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder to the repository folder holding 013_AldevelUI.
            while (!Directory.Exists(Path.Combine(repository.FullName, "013_AldevelUI")))
            {
                repository = repository.Parent;
            }
            string root = Path.Combine(Path.GetTempPath(), "legacy-ui-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config", "Modules", "Aldevel"));
            Directory.CreateDirectory(Path.Combine(root, "App_Data"));
            // The UI's include config goes under Modules/Aldevel of the temporary root, next to
            // the example's items under App_Data.
            File.Copy(Path.Combine(repository.FullName, "013_AldevelUI", "App_Config", "Include", "Aldevel", "Aldevel.UI.config"), Path.Combine(root, "App_Config", "Modules", "Aldevel", "Aldevel.UI.config"));
            File.Copy(Path.Combine(repository.FullName, "example", "site", "App_Data", "items.xml"), Path.Combine(root, "App_Data", "items.xml"));
            // p_Databases is inserted as-is inside the databases element.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /><databases>" + p_Databases + "</databases></sitecore>");
            Factory.Load(root);
            try
            {
                p_Action();
            }
            finally
            {
                // If the previous root has no Sitecore.config, the temporary root is loaded again
                // instead.
                Factory.Load(File.Exists(Path.Combine(previous, "App_Config", "Sitecore.config")) ? previous : root);
            }
        }

        /// <summary>Loads an empty host config where no test has loaded one.</summary>
        internal static void EnsureHostConfig()
        {
            // Only loads when the current site root lacks a Sitecore.config; any loaded config is
            // left as it is.
            if (!File.Exists(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config")))
            {
                string root = Path.Combine(Path.GetTempPath(), "legacy-rules-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
                Factory.Load(root);
            }
        }

        private static Sitecore.ContentSearch.IProviderSearchContext SearchContext()
        {
            EnsureHostConfig();
            // The index has the Aldevel field map and value formatter, which the query text is
            // built with.
            var index = new ProviderIndexBase("legacy_rules_index") { Configuration = new AldevelIndexConfiguration { FieldMap = new AldevelFieldMap(), IndexFieldStorageValueFormatter = new AldevelIndexFieldStorageValueFormatter() } };
            // Security checks are off, and the session only supports building query text.
            return new ProviderSearchContext(index, SearchSecurityOptions.DisableSecurityCheck, new Session());
        }

        private class Session : IClientSessionWrapper
        {
            /// <summary>
            /// Any attempt to run a query fails the test, since only the query text is under test.
            /// </summary>
            public QueryResults ExecuteQuery(QueryParams p_QueryParams) => throw new InvalidOperationException("Only the query text is built here.");
        }
    }
}
