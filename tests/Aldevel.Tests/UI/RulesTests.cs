/*
 * Tests of IRulesHelper turning Sitecore rule XML into query node trees. Each test makes an
 * in-memory database, adds condition definition items whose Type field names a condition class,
 * builds ruleset XML whose conditions point at those items by ID, parses it with the helper from
 * the static service registry and checks the resulting node. The asserts pin how operators map:
 * equals to exact match, contains to wildcard match, greater than to greater than.
 */
using System;
using System.Linq;
using Aldevel.Framework.Databases;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.ServiceLocator;
using Sitecore.Data;
using Sitecore.Data.Items;
using Xunit;

namespace Aldevel.Tests.UI
{
    public class RulesTests
    {
        /// <summary>
        /// Operator item IDs put in the conditions' operatorid attribute.
        /// </summary>
        private const string EQUALS = "{10537C58-1684-4CAB-B4C0-40C10907CE31}";
        private const string CONTAINS = "{2E67477C-440C-4BCA-A358-3D29AED89F47}";
        private const string GREATER_THAN = "{B88CD556-082E-4385-BB76-E4D1B565F290}";

        /// <summary>
        /// Adds an item with a fresh ID, a fresh template ID and no parent whose Type field holds
        /// p_Type; the returned ID is what a condition's id attribute refers to.
        /// </summary>
        private static string Definition(Database p_Database, string p_Type)
        {
            Item item = p_Database.AddItem(new Item(ID.NewID, "condition", ID.NewID, ID.Null, p_Database));
            item["Type"] = p_Type;
            return item.ID.ToString();
        }

        [Fact]
        public void RulesHelper_TurnsFieldDescendantAndLogicalConditionsIntoOneQueryNode()
        {
            var database = new Database("ui-rules-" + Guid.NewGuid().ToString("N"));
            string whenField = Definition(database, "Sitecore.Rules.Conditions.FieldConditions.WhenField`1, Sitecore.Kernel");
            string descendant = Definition(database, "Sitecore.Rules.Conditions.WhenIsDescendantOrSelf`1, Sitecore.Kernel");
            var root = ID.NewID;
            // Builds and(title equals News, or(not(descendant of root), lang contains en)), so
            // every node kind shows up in one tree.
            string xml = "<ruleset><rule uid='" + ID.NewID + "'><conditions><and>" +
                "<condition id='" + whenField + "' uid='1' fieldname='title' operatorid='" + EQUALS + "' value='News' />" +
                "<or><not><condition id='" + descendant + "' uid='2' itemid='" + root + "' /></not>" +
                "<condition id='" + whenField + "' uid='3' fieldname='lang' operatorid='" + CONTAINS + "' value='en' /></or>" +
                "</and></conditions></rule></ruleset>";
            var helper = StaticServiceRegistrer.GetService<IRulesHelper>();

            var rules = helper.ParseRules(new DatabaseWrapper(database), xml).ToList();
            var and = (BinaryNode) helper.GetQueryNode(rules);

            // The rule has no name attribute and is expected to be given the name Rule 1.
            Assert.Equal("Rule 1", rules.Single().Name);
            Assert.Equal("and", and.Type);
            AssertField(and.LeftOperand, "title", QueryNodeOperator.ExactMatch, "News");
            var or = (BinaryNode) and.RightOperand;
            Assert.Equal("or", or.Type);
            // The negated descendant condition becomes a UnaryNode around an exact match of the
            // root's short ID on the _path field.
            AssertField(((UnaryNode) or.LeftOperand).Operand, "_path", QueryNodeOperator.ExactMatch, root.ToShortID().ToString());
            // Contains becomes a wildcard match with the value wrapped in asterisks, en giving
            // *en*.
            AssertField(or.RightOperand, "lang", QueryNodeOperator.WildcardMatch, "*en*");
        }

        [Fact]
        public void FieldCondition_WithAnUnknownOperator_ReportsItAndAddsNothingToTheQuery()
        {
            var database = new Database("ui-rules-" + Guid.NewGuid().ToString("N"));
            string whenField = Definition(database, "Sitecore.Rules.Conditions.FieldConditions.WhenField`1, Sitecore.Kernel");
            // A freshly generated operatorid matches no known operator.
            string xml = "<ruleset><rule uid='" + ID.NewID + "' name='bad'><conditions><condition id='" + whenField + "' uid='1' fieldname='title' operatorid='" + ID.NewID + "' value='x' /></conditions></rule></ruleset>";
            var helper = StaticServiceRegistrer.GetService<IRulesHelper>();

            var rule = helper.ParseRules(new DatabaseWrapper(database), xml).Single();
            var report = new ErrorReport();
            rule.Condition.ValidateCondition(report);

            Assert.True(report.HasErrors);
            // The invalid condition contributes nothing, so the whole query is a VoidNode.
            Assert.IsType<VoidNode>(helper.GetQueryNode(new[] { rule }));
        }

        [Fact]
        public void NumericalCondition_WithTheValueZero_FiltersOnIt()
        {
            var database = new Database("ui-rules-" + Guid.NewGuid().ToString("N"));
            string numerical = Definition(database, "Aldevel.UI.Core.Rules.Conditions.NumericalFieldCondition`1, Aldevel.UI.Core");
            // A value of 0 checks that zero is kept as a filter value rather than skipped.
            string xml = "<ruleset><rule uid='" + ID.NewID + "'><conditions><condition id='" + numerical + "' uid='1' fieldname='price' operatorid='" + GREATER_THAN + "' value='0' /></conditions></rule></ruleset>";
            var helper = StaticServiceRegistrer.GetService<IRulesHelper>();

            var field = Assert.IsType<FieldNode>(helper.GetQueryNode(helper.ParseRules(new DatabaseWrapper(database), xml).ToList()));

            Assert.Equal("price", field.FieldName);
            Assert.Equal(QueryNodeOperator.GreaterThan, field.Operator);
            Assert.Equal(0, field.FieldValues.Single());
        }

        /// <summary>
        /// Asserts the node is a FieldNode with the given field name, operator and exactly one
        /// value.
        /// </summary>
        private static void AssertField(IQueryNode p_Node, string p_Name, QueryNodeOperator p_Operator, string p_Value)
        {
            var field = Assert.IsType<FieldNode>(p_Node);
            Assert.Equal(p_Name, field.FieldName);
            Assert.Equal(p_Operator, field.Operator);
            Assert.Equal(p_Value, field.FieldValues.Single());
        }
    }
}
