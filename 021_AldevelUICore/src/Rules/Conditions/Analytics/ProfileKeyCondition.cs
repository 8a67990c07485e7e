/*
 * Decides whether an item's analytics profile-key score meets a numeric condition, either by
 * reading the score from the item or by turning the condition into a search query node. Both paths
 * first check that the Analytics license feature is enabled. Without it, the query path returns a
 * void node and the item path compares a score of zero. The query path finds the profile key item
 * and its parent profile to build the indexed field name, then hands off to the numerical base
 * class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.Strings;
using Sitecore.Rules;

namespace Aldevel.UI.Core.Rules.Conditions.Analytics
{
    public class ProfileKeyCondition<T> : NumericalFieldCondition<T> where T : RuleContext
    {
        private readonly ILicenseManager m_LicenseManager;
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string ProfileKeyID { get; set; }

        /// <summary>
        /// Gets all four dependencies from the static service registry and passes them to the
        /// internal constructor.
        /// </summary>
        public ProfileKeyCondition()
            : this(StaticServiceRegistrer.GetService<IQueryNodeBuilder>(), StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(), StaticServiceRegistrer.GetService<ILicenseManager>(), StaticServiceRegistrer.GetService<ISitecoreContext>())
        {
        }

        internal ProfileKeyCondition(IQueryNodeBuilder p_NodeBuilder, ILocalizedStringFetcher p_LocalizedStringFetcher, ILicenseManager p_LicenseManager, ISitecoreContext p_SitecoreContext)
            : base(p_NodeBuilder, p_LocalizedStringFetcher)
        {
            m_Logger.TraceEntering("ProfileKeyCondition");

            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_LicenseManager = p_LicenseManager;
            m_SitecoreContext = p_SitecoreContext;
            m_Logger.TraceExiting("ProfileKeyCondition");
        }

        public override IQueryNode GetQueryNode(ConditionContext p_Context)
        {
            IQueryNode queryNode = NodeBuilder.BuildVoidNode();

            if (m_LicenseManager.IsFeatureEnabled(LicenseFeature.Analytics))
            {
                IDatabaseWrapper database = m_SitecoreContext.GetCurrentDatabase();
                IItem profileKey = database.GetItem(ProfileKeyID);
                // The profile key's parent item is used as its profile, and its name forms the
                // first part of the field name.
                IItem profile = database.GetItem(profileKey.ParentID);

                // Must be set before the base call below so that the base builds its node on this
                // profile key's field.
                FieldName = AnalyticsFieldNameFormatter.GetProfileKeyField(profile.Name, profileKey.Name);

                queryNode = base.GetQueryNode(p_Context);
            }

            return queryNode;
        }

        protected override bool Execute(T p_RuleContext)
        {
            m_Logger.TraceEntering("Execute");

            // Stays 0 when there is no item, no license, no valid tracking field or no matching
            // key, so each of those cases compares as a score of zero.
            int itemProfileKeyValue = 0;
            if (p_RuleContext.Item != null && m_LicenseManager.IsFeatureEnabled(LicenseFeature.Analytics))
            {
                var factory = new FieldFactory(new ItemWrapper(p_RuleContext.Item));
                var trackingField = factory.GetTrackingField();
                if (trackingField != null && trackingField.IsValid)
                {
                    // Every profile is scanned, so if several profiles contain the key, the last
                    // match wins.
                    foreach (var profile in trackingField.Profiles)
                    {
                        // IDs are compared case-insensitively. SingleOrDefault throws if a single
                        // profile lists the same key ID more than once.
                        IContentProfileKey key = profile.Keys.SingleOrDefault(profileKeyCandidate => profileKeyCandidate.ID.Equals(ProfileKeyID, StringComparison.OrdinalIgnoreCase));
                        if (key != null)
                        {
                            // If the value is fractional, the cast truncates it toward zero, so
                            // 3.7 becomes 3.
                            itemProfileKeyValue = (int)key.Value;
                        }
                    }
                }
            }

            m_Logger.TraceExiting("Execute");
            return GetResultAccordingToFieldValue(itemProfileKeyValue);
        }
    }
}
