/*
 * Declares one call that logs a SourceStatistics object and takes a RequestCallbackDelegate from
 * the framework's REST utilities alongside it.
 */
#region
using Aldevel.Framework.Utils.Rest;
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing.Logging
{
    [UsedImplicitly]
    public interface ISourceStatisticsLogger
    {
        #region Public methods

        void LogSourceStatistics(SourceStatistics p_SourceStatistics, RequestCallbackDelegate p_RequestCallback);

        #endregion
    }
}
