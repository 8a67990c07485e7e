/*
 * Declares one call that reports a SourceStatistics object; it returns void, so no result comes
 * back through the signature.
 */
#region
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing.Logging
{
    [UsedImplicitly]
    public interface IPingHomeManager
    {
        #region Public methods

        void ReportSourceStatistics(SourceStatistics p_SourceStatistics);

        #endregion
    }
}
