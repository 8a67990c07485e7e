/*
 * Turns Sitecore rule conditions into IAldevelCondition objects that can later produce search
 * query expressions. The static GetCondition builds a generic factory for the caller's context
 * type and hands off to its instance method, which checks the argument and runs a type-by-type
 * dispatch. Conditions already implementing IAldevelCondition are returned as they are, and those
 * implementing the Core.Rules interface go through the legacy mapper. Known Sitecore condition
 * types get a matching wrapper, and the And, Or and Not wrappers are also given this factory
 * instance. Anything else ends in a not-supported wrapper.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider;
using Aldevel.UI.Rules.Conditions.Wrappers;
using Aldevel.UI.Rules.Conditions.Wrappers.Items;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using Sitecore.Rules.Conditions.FieldConditions;
using Sitecore.Rules.Conditions.ItemConditions;
using Aldevel.UI.Core.Rules;

namespace Aldevel.UI.Rules
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class AldevelConditionFactory : AldevelConditionFactory<RuleContext>
	{
		/// <summary>
		/// Gets the aldevel version of a Sitecore condition
		/// </summary>
		[Obsolete("Use the \"GetCondition\" instance method instead.")]
		public static IAldevelCondition<T> GetCondition<T>(RuleCondition<T> p_Condition) where T : RuleContext
		{
			Precondition.NotNull(p_Condition, ()=> p_Condition);

			// A new generic factory, with the default LegacyConditionMapper, is built on every
			// call.
			return new AldevelConditionFactory<T>().GetCondition(p_Condition);
		}
	}

	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class AldevelConditionFactory<TContext> : IAldevelConditionFactory<TContext> where TContext : RuleContext
	{
		/// <summary>
		/// Converts conditions that implement the Core.Rules interface.
		/// </summary>
		private readonly ILegacyConditionMapper<TContext> m_LegacyConditionMapper;

		public AldevelConditionFactory() :
			this(new LegacyConditionMapper<TContext>())
		{
		}

		/// <summary>
		/// Lets code in this assembly supply its own mapper; the public constructor passes a
		/// LegacyConditionMapper.
		/// </summary>
		internal AldevelConditionFactory(ILegacyConditionMapper<TContext> p_LegacyConditionMapper)
		{
			Precondition.NotNull(p_LegacyConditionMapper, () => p_LegacyConditionMapper);

			m_LegacyConditionMapper = p_LegacyConditionMapper;
		}

		/// <summary>
		/// Gets the aldevel version of a Sitecore condition
		/// </summary>
		public IAldevelCondition<TContext> GetCondition(RuleCondition<TContext> p_Condition)
		{
			Precondition.NotNull(p_Condition, () => p_Condition);

			return ConvertCondition(p_Condition);
		}

		private IAldevelCondition<TContext> ConvertCondition(RuleCondition<TContext> p_Condition)
		{
			// The checks run in order and the first match wins, so a condition implementing both
			// interfaces goes to the mapper, and a subclass of a listed Sitecore type gets that
			// type's wrapper.
			if (p_Condition is Core.Rules.IAldevelCondition<TContext>)
			{
				return m_LegacyConditionMapper.MapCondition(p_Condition);
			}
			if (p_Condition is IAldevelCondition<TContext>)
			{
				return (IAldevelCondition<TContext>)p_Condition;
			}
			if (p_Condition is WhenField<TContext>)
			{
				return new WhenFieldWrapper<TContext>((WhenField<TContext>) p_Condition);
			}
			if (p_Condition is AndCondition<TContext>)
			{
				return new AndConditionWrapper<TContext>((AndCondition<TContext>) p_Condition, this);
			}
			if (p_Condition is OrCondition<TContext>)
			{
				return new OrConditionWrapper<TContext>((OrCondition<TContext>) p_Condition, this);
			}
			if (p_Condition is NotCondition<TContext>)
			{
				return new NotConditionWrapper<TContext>((NotCondition<TContext>) p_Condition, this);
			}
			if (p_Condition is WhenTemplateIs<TContext>)
			{
				return new WhenTemplateIsWrapper<TContext>((WhenTemplateIs<TContext>) p_Condition);
			}
			if (p_Condition is ItemIdCondition<TContext>)
			{
				return new ItemIdConditionWrapper<TContext>((ItemIdCondition<TContext>) p_Condition);
			}
			if (p_Condition is LayoutCondition<TContext>)
			{
				return new LayoutConditionWrapper<TContext>((LayoutCondition<TContext>) p_Condition);
			}
			if (p_Condition is WhenIsDescendantOrSelf<TContext>)
			{
				return new WhenIsDescendantOrSelfWrapper<TContext>((WhenIsDescendantOrSelf<TContext>) p_Condition);
			}
			// Any condition matched by none of the checks above is wrapped rather than rejected.
			return new NotSupportedConditionWrapper<TContext>(p_Condition);
		}
	}
}
