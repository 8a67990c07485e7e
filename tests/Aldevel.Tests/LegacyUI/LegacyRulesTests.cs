/*
 * Exercises the legacy rules helper, its validator and the legacy getChromeData processor against
 * freshly named Sitecore databases. Each test adds condition definition items whose Type field
 * names a condition class, and writes rule XML whose conditions point at those items.
 * RulesHelper.ParseRules turns that XML into rules, and GetQueryExpression renders them as query
 * text through a search context over an index configured with this program's field map and value
 * formatter. Sitecore.Context.ContentDatabase is set while query text is built or chrome data
 * processed, and reset to null before the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.UI;
using Aldevel.UI.Helpers;
using Aldevel.UI.PipelineProcessors.GetChromeData;
using Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate;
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
    /// queryable (008, 043), and the legacy UI's getChromeData processor.
    /// </summary>
    public class LegacyRulesTests
    {
        /// <summary>
        /// Operator definition IDs for the operatorid attribute of a condition; the expected query
        /// text shows EQUALS rendered as == and GREATER_THAN as &gt;.
        /// </summary>
        private const string EQUALS = "{10537C58-1684-4CAB-B4C0-40C10907CE31}";
        private const string GREATER_THAN = "{B88CD556-082E-4385-BB76-E4D1B565F290}";

        /// <summary>A condition no wrapper knows.</summary>
        public class UnknownCondition<T> : WhenCondition<T> where T : RuleContext
        {
            /// <summary>
            /// The result does not matter; only the type is used, named by its definition item and
            /// reported by the validator as unsupported.
            /// </summary>
            protected override bool Execute(T p_RuleContext) => true;
        }

        /// <summary>
        /// Adds a definition item whose Type field holds the assembly-qualified name of p_Type and
        /// returns its ID string for a condition's id attribute. Callers pass open generic types
        /// such as WhenField&lt;&gt;, so the stored name has no type argument.
        /// </summary>
        private static string Definition(Database p_Database, Type p_Type)
        {
            Item item = p_Database.AddItem(new Item(ID.NewID, "condition", ID.NewID, ID.Null, p_Database));
            item["Type"] = p_Type.AssemblyQualifiedName;
            return item.ID.ToString();
        }

        /// <summary>
        /// Builds one rule element with a new uid. The name and conditions are concatenated without
        /// escaping, so they must already be valid XML.
        /// </summary>
        private static string Rule(string p_Name, string p_Conditions) =>
            "<rule uid='" + ID.NewID + "' name='" + p_Name + "'><conditions>" + p_Conditions + "</conditions></rule>";

        [Fact]
        public void FilterRules_BecomeTheQueryTextOfTheProvidersQueryable()
        {
            // A unique name per test, so items added here do not meet those of other tests.
            var database = new Database("legacy-rules-" + Guid.NewGuid().ToString("N"));
            string whenField = Definition(database, typeof(Sitecore.Rules.Conditions.FieldConditions.WhenField<>));
            string numerical = Definition(database, typeof(Aldevel.UI.Core.Rules.Conditions.NumericalFieldCondition<>));
            // Two rules: "news" ANDs a title equality with a negated lang equality, and "price"
            // holds one numeric greater-than condition. The expected text below shows each term in
            // parentheses, joined by spaces both within the AND and between rules, with NOT
            // wrapping the negated term, and with lang and price written as @flang and @fprice
            // while title stays @title.
            string xml = "<ruleset>" +
                Rule("news", "<and><condition id='" + whenField + "' uid='1' fieldname='title' operatorid='" + EQUALS + "' value='News' />" +
                    "<not><condition id='" + whenField + "' uid='2' fieldname='lang' operatorid='" + EQUALS + "' value='fr' /></not></and>") +
                Rule("price", "<condition id='" + numerical + "' uid='3' fieldname='price' operatorid='" + GREATER_THAN + "' value='3' />") +
                "</ruleset>";
            var helper = new RulesHelper();
            // GetQueryExpression reads the content database; it is reset to null before the
            // assertions run.
            Sitecore.Context.ContentDatabase = database;

            var rules = helper.ParseRules(new DatabaseWrapper(database), xml).ToList();
            string query = helper.GetQueryExpression(rules, SearchContext());
            Sitecore.Context.ContentDatabase = null;

            // Rule names come from the name attributes, in document order.
            Assert.Equal(new[] { "news", "price" }, rules.Select(rule => rule.Name));
            Assert.Equal("(@title==\"News\") (NOT (@flang==\"fr\")) (@fprice>3)", query);
        }

        [Fact]
        public void UnsupportedCondition_IsReportedUnderItsRuleAndMatchesNothing()
        {
            var database = new Database("legacy-rules-" + Guid.NewGuid().ToString("N"));
            // One rule whose only condition has a type that is neither validated nor mapped to
            // query text.
            string xml = "<ruleset>" + Rule("odd", "<condition id='" + Definition(database, typeof(UnknownCondition<>)) + "' uid='1' />") + "</ruleset>";
            var helper = new RulesHelper();
            var rules = helper.ParseRules(new DatabaseWrapper(database), xml).ToList();
            var report = new ErrorReport();

            // The validator writes into report, grouping each rule's messages under the rule's
            // name.
            new RulesValidator(LocalizedStringFetcherFactory.GetDefault()).ValidateFilterRules(report, rules);

            var group = Assert.IsType<ErrorReport.MessageGroup>(Assert.Single(report.Errors));
            Assert.Equal("odd", group.Text);
            Assert.Equal("The rule condition is not supported", Assert.Single(group.GroupMessages).Text);
            Sitecore.Context.ContentDatabase = database;
            // The unsupported condition becomes NOT @sysuri, the same text the LINQ tests expect
            // for a predicate that is always false, so the rule matches no document.
            Assert.Equal("NOT @sysuri", helper.GetQueryExpression(rules, SearchContext()));
            Sitecore.Context.ContentDatabase = null;
        }

        [Fact]
        public void GetChromeData_FlagsAComponentRenderingForDeferredRefresh()
        {
            var database = new Database("legacy-chrome-" + Guid.NewGuid().ToString("N"));
            Item component = database.AddItem(new Item(ID.NewID, "search", ID.NewID, ID.Null, database));
            Item other = database.AddItem(new Item(ID.NewID, "text", ID.NewID, ID.Null, database));
            Sitecore.Context.ContentDatabase = database;
            var processor = new GetAldevelComponentChromeData(new SitecoreContextWrapper(), new Pipelines(component.ID));
            var componentArgs = new GetChromeDataArgs("rendering", null);
            // The component's rendering ID is written as an unbraced N-format GUID, while the
            // other item's uses the braced ID string.
            componentArgs.ChromeData.Custom[GetAldevelComponentChromeData.RENDERING_ID_KEY] = component.ID.Guid.ToString("N");
            var otherArgs = new GetChromeDataArgs("rendering", null);
            otherArgs.ChromeData.Custom[GetAldevelComponentChromeData.RENDERING_ID_KEY] = other.ID.ToString();

            processor.Process(componentArgs);
            processor.Process(otherArgs);
            Sitecore.Context.ContentDatabase = null;

            // Only the rendering whose item inherits from a component template is flagged for
            // deferred refresh.
            Assert.Equal(true, componentArgs.ChromeData.Custom[GetAldevelComponentChromeData.DEFER_REFRESH_KEY]);
            // The other rendering gets no entry at all, not an entry set to false.
            Assert.False(otherArgs.ChromeData.Custom.ContainsKey(GetAldevelComponentChromeData.DEFER_REFRESH_KEY));
        }

        /// <summary>Loads an empty host config where no test has loaded one.</summary>
        internal static void EnsureHostConfig()
        {
            // If the current site root has no Sitecore.config, writes a minimal one under a new
            // temp directory and loads it, which makes that directory the factory's site root
            // until another load replaces it. Other test classes call this too.
            if (!File.Exists(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config")))
            {
                string root = Path.Combine(Path.GetTempPath(), "legacy-rules-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
                Factory.Load(root);
            }
        }

        /// <summary>
        /// Builds a search context over an unregistered index with this program's field map and
        /// value formatter, with security checks off and a session that refuses to run queries, so
        /// only query text can be produced.
        /// </summary>
        private static Sitecore.ContentSearch.IProviderSearchContext SearchContext()
        {
            EnsureHostConfig();
            var index = new ProviderIndexBase("legacy_rules_index") { Configuration = new AldevelIndexConfiguration { FieldMap = new AldevelFieldMap(), IndexFieldStorageValueFormatter = new AldevelIndexFieldStorageValueFormatter() } };
            return new ProviderSearchContext(index, SearchSecurityOptions.DisableSecurityCheck, new Session());
        }

        private class Session : IClientSessionWrapper
        {
            /// <summary>
            /// Any attempt to execute a query fails at once, so the tests never depend on a search
            /// service.
            /// </summary>
            public QueryResults ExecuteQuery(QueryParams p_QueryParams) => throw new InvalidOperationException("Only the query text is built here.");
        }

        /// <summary>Says which item inherits from a component template, as the inheritsFromAldevelTemplate pipeline would.</summary>
        private class Pipelines : IPipelineRunnerHandler
        {
            private readonly ID m_ComponentId;

            public Pipelines(ID p_ComponentId) => m_ComponentId = p_ComponentId;

            public void RunPipeline(PipelineArgs p_Args)
            {
                // Every call is handled as the inherits-from-template pipeline: the cast throws
                // InvalidCastException for any other kind of arguments.
                var args = (InheritsFromAldevelTemplateArgs) p_Args;
                args.InheritsFromAldevel = args.Item.ID == m_ComponentId;
            }

            /// <summary>
            /// The pipeline name and any processors are ignored; all overloads answer the same way.
            /// </summary>
            public void RunPipeline(PipelineArgs p_Args, string p_PipelineName) => RunPipeline(p_Args);

            public void RunPipeline<T>(T p_Args, string p_PipelineName, IEnumerable<IProcessor<T>> p_Processors) where T : PipelineArgs => RunPipeline(p_Args);
        }
    }
}
