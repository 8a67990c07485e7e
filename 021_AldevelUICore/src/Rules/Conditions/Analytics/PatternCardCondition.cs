/*
 * Rule condition that holds when analytics is licensed and the visitor profile, fetched from the
 * tracker by ProfileName, has a pattern equal to PatternName ignoring case. Execute returns that
 * check directly. GetQueryNode uses the same check to choose between a void node and an
 * exact-match field node on the profile card's name. The parameterless constructor wires default
 * collaborators, while the internal one accepts substitutes and rejects null.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules.Conditions.Analytics
{
    public class PatternCardCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
    {
        private readonly ILicenseManager m_LicenseManager;
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ITracker m_Tracker;
        private readonly IQueryNodeBuilder m_NodeBuilder;

        public string PatternName { get; set; }
        public string ProfileCardID { get; set; }
        public string ProfileName { get; set; }

        public PatternCardCondition()
            : this(LicenseManagerSingleton.LicenseManager, new SitecoreContextWrapper(), TrackerProvider.GetTracker(), new QueryNodeBuilder())
        {
        }

        internal PatternCardCondition(ILicenseManager p_LicenseManager, ISitecoreContext p_SitecoreContext, ITracker p_SitecoreTracker, IQueryNodeBuilder p_NodeBuilder)
        {
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_SitecoreTracker, () => p_SitecoreTracker);
            Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);

            m_LicenseManager = p_LicenseManager;
            m_SitecoreContext = p_SitecoreContext;
            m_Tracker = p_SitecoreTracker;
            m_NodeBuilder = p_NodeBuilder;
        }

        public IQueryNode GetQueryNode(ConditionContext p_Context)
        {
            // The void node is what comes back whenever the visitor check fails.
            IQueryNode queryNode = m_NodeBuilder.BuildVoidNode();

            if (VisitorPatternMatchesConditionProfile())
            {
                // ProfileCardID is looked up in the current database, and its Name is used below,
                // so the id has to resolve to an item.
                IItem profileItem = m_SitecoreContext.GetCurrentDatabase().GetItem(ProfileCardID);
                // The field name is derived from ProfileName, while the matched value is the card
                // item's name.
                string profileName = AnalyticsFieldNameFormatter.GetProfileCardNameField(ProfileName);

                queryNode = m_NodeBuilder.BuildFieldNode(profileName, QueryNodeOperator.ExactMatch, profileItem.Name);
            }

            return queryNode;
        }

        public RuleCondition<T> GetWrappedCondition()
        {
            return this;
        }

        /// <summary>
        /// Validation is empty, so this condition never adds errors to the report.
        /// </summary>
        public void ValidateCondition(IErrorReport p_Report)
        {
        }

        protected override bool Execute(T p_RuleContext)
        {
            return VisitorPatternMatchesConditionProfile();
        }

        private bool VisitorPatternMatchesConditionProfile()
        {
            // The tracker is queried before the license check, so the lookup happens even without
            // analytics. A null profile or a different pattern yields false.
            IProfile visitorProfile = m_Tracker.GetProfile(ProfileName);

            return m_LicenseManager.IsFeatureEnabled(LicenseFeature.Analytics) &&
                   visitorProfile != null && visitorProfile.PatternName.EqualsIgnoreCase(PatternName);
        }
    }
}
