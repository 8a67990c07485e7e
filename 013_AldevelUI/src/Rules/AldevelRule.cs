/*
 * Holds one parsed rule: its unique id, display name, converted condition and actions, all set
 * once in the constructor; the id must be non-empty but the condition may be null.
 */
using System.Collections.Generic;
using System.Linq;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Rules
{
	[System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class AldevelRule<T> where T :  RuleContext
	{
		public string ID { get; private set; }

		public string Name { get; private set; }

		public IEnumerable<RuleAction<T>> Actions { get; private set; }

		public IAldevelCondition<T> Condition { get; private set; }

		public AldevelRule(string p_Id, string p_Name, IAldevelCondition<T> p_Condition, IEnumerable<RuleAction<T>> p_Actions)
		{
			Assert.ArgumentNotNullOrEmpty(p_Id, "p_Id");

			ID = p_Id;
			Name = p_Name;
			Condition = p_Condition;

			// A non-empty sequence is copied into a new list, so later changes to the caller's
			// collection are not seen here; null or empty gives an empty array, so Actions is
			// never null.
			if (p_Actions != null && p_Actions.Any())
			{
				Actions = new List<RuleAction<T>>(p_Actions);
				return;
			}

			Actions = new RuleAction<T>[] { };
		}

		public AldevelRule(string p_Id, string p_Name, IAldevelCondition<T> p_Condition) : this(p_Id, p_Name, p_Condition, null)
		{
		}
	}
}
