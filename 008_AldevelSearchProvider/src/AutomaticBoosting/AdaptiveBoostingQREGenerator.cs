/*
 * Adds a ranking function, built by AldevelQueryCreator.CreateQRF from a boosting field name, to
 * the end of a QueryParams.AdvancedExpression. The older GenerateQueryRankingExpressions entry
 * point is marked Obsolete and delegates to GenerateQueryRankingFunction without normalization.
 */
namespace Aldevel.SearchProvider.AutomaticBoosting
{
	using System;
	using System.Reflection;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.SearchService;
	using Aldevel.SearchProvider.LinqBase.QueryUtilities;

	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public static class AdaptiveBoostingQREGenerator
	{
		[Obsolete("Use GenerateQueryRankingFunction(QueryParams, string, bool) instead.")]
		public static void GenerateQueryRankingExpressions(QueryParams p_QueryParams, string p_BoostingFieldName)
		{
			s_Logger.TraceEntering("GenerateQueryRankingExpressions");

			// The older entry point always passes false, so it never applies
			// normalize-Sitecore-boosting.
			GenerateQueryRankingFunction(p_QueryParams, p_BoostingFieldName, false);

			s_Logger.TraceExiting("GenerateQueryRankingExpressions");
		}

		public static void GenerateQueryRankingFunction(QueryParams p_QueryParams, string p_BoostingFieldName, bool p_NormalizeSitecoreBoosting)
		{
			s_Logger.TraceEntering("GenerateQueryRankingFunction");

			Precondition.NotNull(p_QueryParams, () => p_QueryParams);
			Precondition.NotEmpty(p_BoostingFieldName, () => p_BoostingFieldName);

			string qrf = AldevelQueryCreator.CreateQRF(p_BoostingFieldName, p_NormalizeSitecoreBoosting);
			// The result is appended after a space, and nothing that is already there is removed.
			// Calling this twice adds the function twice. If AdvancedExpression is null, C#
			// concatenation treats it as empty, so the result is " " followed by qrf.
			p_QueryParams.AdvancedExpression += " " + qrf;

			s_Logger.TraceExiting("GenerateQueryRankingFunction");
		}

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
