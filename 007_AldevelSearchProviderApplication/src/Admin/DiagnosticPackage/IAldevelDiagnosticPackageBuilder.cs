/*
 * A fluent builder contract in which each Add method returns a builder so calls can be chained,
 * and Build produces the package file.
 */
using Aldevel.Framework.Files;
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
    public interface IAldevelDiagnosticPackageBuilder
    {
        #region Methods

        IAldevelDiagnosticPackageBuilder AddShowConfigFile();

        IAldevelDiagnosticPackageBuilder AddSitecoreConfigFile();

        IAldevelDiagnosticPackageBuilder AddWebConfigFile();

        IAldevelDiagnosticPackageBuilder AddConnectionStringsConfigFile();

        /// <summary>
        /// Logs come from the supplied retriever; AddLogsFromSelf takes no retriever.
        /// </summary>
        IAldevelDiagnosticPackageBuilder AddLogs(ILogsRetriever p_LogsRetriever);

        IAldevelDiagnosticPackageBuilder AddDiagnosticPage(IAldevelDiagnosticFileFactory p_AldevelDiagnosticFileFactory);

		IAldevelDiagnosticPackageBuilder AddLogsFromSelf();

        IFileInfo Build();

        #endregion
    }
}
