/*
 * Rule condition bound to a single profile card id. Execute reads the tracking field of the rule
 * context's item and returns true when any tracked profile has a card whose id matches, ignoring
 * case. It returns false when there is no item, analytics is unlicensed, or the tracking field is
 * absent or invalid. GetQueryNode builds an exact-match field node whose field name comes from the
 * item two levels above the card and whose value is the card's name. Without the license it builds
 * a void node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Core.Rules.Conditions.Analytics
{
    public class ProfileCardCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
    {
        private readonly ILicenseManager m_LicenseManager;
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly IQueryNodeBuilder m_NodeBuilder;

        public string ProfileCardID { get; set; }

        public ProfileCardCondition()
            : this(LicenseManagerSingleton.LicenseManager, new SitecoreContextWrapper(), new QueryNodeBuilder())
        {
        }

        internal ProfileCardCondition(ILicenseManager p_LicenseManager, ISitecoreContext p_SitecoreContext, IQueryNodeBuilder p_NodeBuilder)
        {
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);

            m_LicenseManager = p_LicenseManager;
            m_SitecoreContext = p_SitecoreContext;
            m_NodeBuilder = p_NodeBuilder;
        }

        public IQueryNode GetQueryNode(ConditionContext p_Context)
        {
            IQueryNode queryNode = m_NodeBuilder.BuildVoidNode();

            if (m_LicenseManager.IsFeatureEnabled(LicenseFeature.Analytics))
            {
                IDatabaseWrapper database = m_SitecoreContext.GetCurrentDatabase();
                // The walk goes up from the card to its parent and then to the grandparent, whose
                // name forms the field name. Each step needs the previous item to exist.
                IItem profileCard = database.GetItem(ProfileCardID);
                IItem profile = database.GetItem(profileCard.ParentID);
                IItem pattern = database.GetItem(profile.ParentID);
                string profileName = AnalyticsFieldNameFormatter.GetProfileCardNameField(pattern.Name);

                queryNode = m_NodeBuilder.BuildFieldNode(profileName, QueryNodeOperator.ExactMatch, profileCard.Name);
            }

            return queryNode;
        }

        public RuleCondition<T> GetWrappedCondition()
        {
            return this;
        }

        /// <summary>
        /// Validation is empty, so no errors are ever reported here.
        /// </summary>
        public void ValidateCondition(IErrorReport p_Report)
        {
        }

        protected override bool Execute(T p_RuleContext)
        {
            // The result stays false unless a match is found, and the loop stops at the first
            // matching profile.
            bool itemProfileCardExist = false;
            if (p_RuleContext.Item != null && m_LicenseManager.IsFeatureEnabled(LicenseFeature.Analytics))
            {
                var factory = new FieldFactory(new ItemWrapper(p_RuleContext.Item));
                var trackingField = factory.GetTrackingField();
                if (trackingField != null && trackingField.IsValid)
                {
                    foreach (var profile in trackingField.Profiles)
                    {
                        if (profile.HasProfileCard)
                        {
                            // The id's ToString form is compared with ProfileCardID, so both must
                            // use the same textual format apart from letter case.
                            if (profile.GetProfileCardId().ToString().Equals(ProfileCardID, StringComparison.OrdinalIgnoreCase))
                            {
                                itemProfileCardExist = true;
                                break;
                            }
                        }
                    }
                }
            }

            return itemProfileCardExist;
        }
    }
}
