/*
 * Holds one rule's ID, name, condition and actions, all set only by the constructors.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Core.Rules
{
    public class AldevelRule<T> where T : RuleContext
    {
        public IEnumerable<RuleAction<T>> Actions { get; private set; }
        public IAldevelCondition<T> Condition { get; private set; }
        public string ID { get; private set; }
        public string Name { get; private set; }

        public AldevelRule(string p_Id, string p_Name, IAldevelCondition<T> p_Condition, IEnumerable<RuleAction<T>> p_Actions)
        {
            // Only the ID is validated, so Name and Condition may be null.
            Precondition.NotEmpty(p_Id, () => p_Id);

            ID = p_Id;
            Name = p_Name;
            Condition = p_Condition;

            // Actions are copied into a new list, so later changes to the caller's collection
            // don't reach the rule. Null or an empty sequence gives an empty array instead, so
            // Actions is never null.
            if (p_Actions != null && p_Actions.Any())
            {
                Actions = new List<RuleAction<T>>(p_Actions);
            }
            else
            {
                Actions = new RuleAction<T>[] {};
            }
        }

        public AldevelRule(string p_Id, string p_Name, IAldevelCondition<T> p_Condition) : this(p_Id, p_Name, p_Condition, null)
        {
        }
    }
}
