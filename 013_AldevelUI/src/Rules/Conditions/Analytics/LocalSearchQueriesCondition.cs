/*
 * Rule condition that compares its Query property with each search query the tracker facade
 * reports for the current visit, using the string operator chosen in the rule. The comparison runs
 * only when the license enables DMS conditional renderings; otherwise it logs at debug level and
 * returns false. A visit with no search queries also gives false, whatever the operator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Analytics;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using Aldevel.Analytics;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Rules.Conditions.Analytics
{
  [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", 
    MessageId = "string", Justification = "Sitecore class.")]
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class LocalSearchQueriesCondition<T> : StringOperatorCondition<T> where T : RuleContext
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly ITrackerFacade m_TrackerFacade;
    private readonly ILicenseManager m_LicenseManager;

    /// <summary>
    /// Search query sent to the index.
    /// </summary>
    public string Query { get; set; }

    /// <summary>
    /// Parameterless constructor builds its own tracker facade and takes the license manager
    /// singleton; the other constructor lets both be supplied.
    /// </summary>
    public LocalSearchQueriesCondition()
    {
      m_TrackerFacade = new TrackerFacade(TrackerProvider.GetTracker(), new SitecoreContextWrapper(), new PipelineRunnerHandler(new PipelineRunner()));
      m_LicenseManager = LicenseManagerSingleton.LicenseManager;
    }

    public LocalSearchQueriesCondition(ITrackerFacade p_TrackerFacade, ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_TrackerFacade, () => p_TrackerFacade);
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      m_TrackerFacade = p_TrackerFacade;
      m_LicenseManager = p_LicenseManager;
    }

    /// <summary>
    /// Determine whether the Local Search Queries condition is respected by the current rule context
    /// </summary>
    /// <param name="p_RuleContext">Sitecore rule context.</param>
    /// <returns>Returns <c>true</c> if the condition is respected; otherwise <c>false</c>.</returns>
    protected override bool Execute(T p_RuleContext)
    {
      // The rule context is only null-checked; the result depends solely on the visit's search
      // queries and the license.
      Precondition.NotNull(p_RuleContext, () => p_RuleContext);

      return PerformComparison();
    }

    /// <summary>
    /// Perform comparison between the <code>Query</code> and the search queries
    /// stored within the current visit.
    /// </summary>
    /// <returns><c>true</c> if a comparison is valid; otherwise <c>false</c>.</returns>
    private bool PerformComparison()
    {
      bool result = false;
      // With the feature disabled, result keeps its initial false.
      if (m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings))
      {
        IEnumerable<string> currentVisitSearchQueries = this.m_TrackerFacade.GetCurrentVisitSearchQueries();
          
        // Without this check the negated operators would give true for an empty visit, because All
        // is true on an empty sequence.
        if(currentVisitSearchQueries.Any())
        {
          var currentOperatorType = GetOperator();
          // Negated operators must hold for every query, so no visit query may equal Query; the
          // other operators need one match. Example: queries {"a","b"} with Query "a" give false
          // for NotEqual and true for Equal.
          result = currentOperatorType == StringConditionOperator.NotEqual || currentOperatorType == StringConditionOperator.NotCaseInsensitivelyEquals
            ? currentVisitSearchQueries.All(query => Compare(query, Query))
            : currentVisitSearchQueries.Any(query => Compare(query, Query));
        }
      }
      else
      {
        m_Logger.Debug("Dms Conditional Renderings feature is currently disabled. " +
                            "Unable to use the LocalSearchQueriesCondition.");
      }
      return result;
    }
  }
}
