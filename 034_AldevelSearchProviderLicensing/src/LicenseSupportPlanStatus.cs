/*
 * Lists the states a license support plan can be in; with no explicit values they run from 0 for
 * AboutToExpire to 4 for Unknown.
 */
using Sitecore.Diagnostics.Base.Annotations;

namespace Aldevel.SearchProvider.Licensing
{
    [UsedImplicitly]
    public enum LicenseSupportPlanStatus
    {
        AboutToExpire,
        Active,
        Expired,
        Nonexistent,
        Unknown
    }
}
