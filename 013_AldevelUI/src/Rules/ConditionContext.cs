/*
 * Carries the lambda parameter that conditions build their query expressions on; ParameterType
 * reports its type, and the constructor rejects null.
 */
using System;
using System.Linq.Expressions;
using Sitecore.Diagnostics;

namespace Aldevel.UI.Rules
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class ConditionContext
	{
		public ParameterExpression ParameterExpression { get; private set; }

		public Type ParameterType{
			get { return ParameterExpression.Type; }
		}

		public ConditionContext(ParameterExpression p_ParameterExpression)
		{
			Assert.ArgumentNotNull(p_ParameterExpression, "p_ParameterExpression");

			ParameterExpression = p_ParameterExpression;
		}
	}
}
