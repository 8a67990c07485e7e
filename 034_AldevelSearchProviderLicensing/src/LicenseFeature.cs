#region
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing
{
    [UsedImplicitly]
    public enum LicenseFeature
    {
        /// <summary>
        /// Only Analytics has a fixed value; later members count up from it, so inserting or
        /// reordering members changes the numeric value of every member after it.
        /// </summary>
        Analytics = 0,
        ContentPersonalization,
        AldevelAnalytics,
        DmsConditionalRendering,
        ExternalContent,
        LayoutPersonalization,
        RuleEditor,
        AldevelML,
        AldevelMLRecommendations
    }
}
