/*
 * Decides whether the current visit's search queries match Query, using the string operator chosen
 * for the rule. Execute rejects a null rule context and then defers to PerformComparison, which
 * returns false when the licence feature is off or the visit has no queries. Otherwise it reads
 * the visit's queries through the tracker facade and compares each one with Query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Core.Analytics;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules.Conditions.Analytics
{
  ///<summary>
  /// Checks if the visitor's search queries of the current visit match the value specified.  
  ///</summary>
  public class LocalSearchQueriesCondition<T> : StringOperatorCondition<T> where T : RuleContext
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly ILicenseManager m_LicenseManager;
    private readonly ITrackerFacade m_TrackerFacade;

    public string Query { get; set; }

    public LocalSearchQueriesCondition()
    {
      // Without injected collaborators, the facade is built from the static tracker provider, and
      // the licence manager comes from the shared singleton.
      this.m_TrackerFacade = new TrackerFacade(TrackerProvider.GetTracker(), new SitecoreContextWrapper(), new PipelineRunnerHandler(new PipelineRunner()));
      this.m_LicenseManager = LicenseManagerSingleton.LicenseManager;
    }

    public LocalSearchQueriesCondition(ITrackerFacade p_TrackerFacade, ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_TrackerFacade, () => p_TrackerFacade);
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      this.m_TrackerFacade = p_TrackerFacade;
      this.m_LicenseManager = p_LicenseManager;
    }

    protected override bool Execute(T p_RuleContext)
    {
      Precondition.NotNull(p_RuleContext, () => p_RuleContext);
      return this.PerformComparison();
    }

    private bool PerformComparison()
    {
      var isConditionMatching = false;

      if (this.m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings))
      {
        var queriesSinceBeginingOfVisit = this.m_TrackerFacade.GetCurrentVisitSearchQueries();
        // The queries are enumerated twice, once by Any and once more by All or Any, so a sequence
        // that is not already a list is copied to a list once.
        var queries = queriesSinceBeginingOfVisit as IList<string> ?? queriesSinceBeginingOfVisit.ToList();
        // With no queries, isConditionMatching stays false, whichever operator is chosen.
        if (queries.Any())
        {
          //We want (all queries) not (Any query) which is equivalent, so we use NotLike (we do it for NotEquals as well).
          //"Notequals" is different than "Any query not equals".
          var operatorLikeValue = this.GetOperator() == Sitecore.Rules.Conditions.StringConditionOperator.NotEquals ||
                                  this.GetOperator() == Sitecore.Rules.Conditions.StringConditionOperator.NotLike
            ? queries.All(query => this.Compare(query, Query))
            : queries.Any(query => this.Compare(query, Query));
          // Example: queries "shoes" and "hats" with Query "shoes". Equals tests each query with
          // Any, and "shoes" matches, so the result is true. NotEquals tests each query with All,
          // and "shoes" fails, so the result is false.
          isConditionMatching = operatorLikeValue;
        }
      }
      else
      {
        // The condition reads as false while the feature is disabled.
        m_Logger.Debug("Dms Conditional Renderings feature is currently disabled. Unable to use the LocalSearchQueriesCondition.");
      }
      return isConditionMatching;
    }
  }
}
