/*
 * Contract for creating the diagnostic page file under a given name, with access to the current
 * site's databases.
 */
using Aldevel.Framework.Files;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
    public interface IAldevelDiagnosticFileFactory
    {
        IFileInfo CreateAldevelDiagnosticFileInfo(string p_Filename, ICurrentSiteDatabasesWrapper p_CurrentSiteDatabasesWrapper);
    }
}
