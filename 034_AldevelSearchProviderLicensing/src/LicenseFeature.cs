/*
 * Lists licensed features: nine distinct ones numbered 0 to 8, then alias names that reuse those
 * numbers. An alias equals its target, so a check written with either name passes for both, and
 * ToString or Enum.GetName on a shared value may return any of its names.
 */
#region
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing
{
    [UsedImplicitly]
    public enum LicenseFeature
    {
        /// <summary>
        /// Counting up from 0 gives RuleEditor 6 and AldevelMLRecommendations 8; inserting a member
        /// shifts every later value, and the aliases move with their targets.
        /// </summary>
        Analytics = 0,
        ContentPersonalization,
        AldevelAnalytics,
        DmsConditionalRendering,
        ExternalContent,
        LayoutPersonalization,
        RuleEditor,
        AldevelML,
        AldevelMLRecommendations,

        // The names the UI parts use for the features above.
        DmsConditionalRenderings = DmsConditionalRendering,
        Recommendation = AldevelMLRecommendations,
        Recommendations = AldevelMLRecommendations,
        ExternalContentSupport = ExternalContent,
        ExternalData = ExternalContent,
        ThirdPartyContent = ExternalContent,
        Personalization = RuleEditor,
        EmbeddedContentVPC = RuleEditor,
        EmbeddedContentList = LayoutPersonalization,
        Usage = Analytics,
        UsageAnalytics = Analytics,
        SitecoreAnalyticsReporting = Analytics,
        QuerySuggest = AldevelML,
        AdvancedQuerySuggest = AldevelML,
        DynamicRanking = AldevelML
    }
}
