/*
 * Base classes that hold a Sitecore rule condition and expose it through IAldevelCondition.
 * ConditionWrapper keeps the wrapped condition, rejects null, and gives defaults that subclasses
 * override: no query expression and no validation errors. GroupedConditionWrapper adds a required
 * condition factory for wrappers of composite conditions.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public abstract class ConditionWrapper<T> : IAldevelCondition<T> where T : RuleContext
	{
		public RuleCondition<T> Condition { get; private set; }

		public ConditionWrapper(RuleCondition<T> p_Condition)
		{
			Precondition.NotNull(p_Condition, () => p_Condition);

			Condition = p_Condition;
		}

		public virtual Expression GetQueryExpression(ConditionContext p_Context)
		{
			Precondition.NotNull(p_Context, () => p_Context);

			// The base result is null; subclasses override this to build an expression on
			// p_Context.ParameterExpression.
			return null;
		}

		public virtual void ValidateCondition(ErrorReport p_Report)
		{
		}

		/// <summary>
		/// Returns the raw Sitecore condition, used when conditions are combined into new And
		/// wrappers.
		/// </summary>
		public RuleCondition<T> GetWrappedCondition()
		{
			return Condition;
		}
	}

	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public abstract class GroupedConditionWrapper<T> : ConditionWrapper<T> where T : RuleContext
	{
		protected IAldevelConditionFactory<T> ConditionFactory { get; private set; }

		public GroupedConditionWrapper(RuleCondition<T> p_Condition, IAldevelConditionFactory<T> p_ConditionFactory) : base(p_Condition)
		{
			Precondition.NotNull(p_ConditionFactory, () => p_ConditionFactory);

			ConditionFactory = p_ConditionFactory;
		}
	}
}
