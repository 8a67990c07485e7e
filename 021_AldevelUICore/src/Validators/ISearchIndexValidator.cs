/*
 * Declares a deprecated check that a named search index is initialized, reporting into an
 * ErrorReport.
 */
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Core.Validators
{
    [System.Obsolete("This interface is deprecated and will be removed in a future version.")]
    public interface ISearchIndexValidator
    {
        void ValidateSearchIndexIsInitialized(ErrorReport p_Report, string p_IndexName);
    }
}
