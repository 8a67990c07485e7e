/*
 * Contract returning the instance field count, the organization field count and the organization
 * field limit as one view model.
 */
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage;

namespace Aldevel.SearchProvider.Applications.Admin
{
    public interface IFieldUsageRetriever
    {
        #region Methods

        AldevelDiagnosticPageInfo.FieldUsageViewModel GetFieldUsage();

        #endregion
    }
}
