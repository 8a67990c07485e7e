/*
 * Converts a rule action to the UI BaseBoostAction type: UI boost actions pass through unchanged,
 * Core.Rules boost actions become an AldevelBoostAction with the same effective weight, and any
 * other action yields null.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.UI.Rules.Actions;

namespace Aldevel.UI.Rules
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class LegacyActionMapper<TContext> : ILegacyActionMapper<TContext> where TContext : Sitecore.Rules.RuleContext
	{
		public BaseBoostAction<TContext> MapAction(Sitecore.Rules.Actions.RuleAction<TContext> p_RuleAction)
		{
			Precondition.NotNull(p_RuleAction, ()=> p_RuleAction);

			BaseBoostAction<TContext> newAction = null;

			if (p_RuleAction is BaseBoostAction<TContext>)
			{
				newAction = p_RuleAction as BaseBoostAction<TContext>;
			}
			else if (p_RuleAction is Core.Rules.Actions.BaseBoostAction<TContext>)
			{
				var legacyAction = p_RuleAction as Core.Rules.Actions.BaseBoostAction<TContext>;
				newAction = new AldevelBoostAction<TContext>(legacyAction.GetEffectiveWeight());
			}

			// Callers must handle the null returned for actions that are not boost actions.
			return newAction;
		}
	}
}
