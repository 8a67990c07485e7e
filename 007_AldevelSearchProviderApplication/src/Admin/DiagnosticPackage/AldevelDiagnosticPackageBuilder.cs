/*
 * Assembles a zip of diagnostic files in a folder under Sitecore's temp path. Each Add method
 * writes or copies one kind of file into that folder and registers it with the shared compressor.
 * All but AddLogsFromSelf run that work inside a try block, so a failure is written to the
 * package's own log and the chain goes on. Build compresses every registered file into a
 * timestamped zip, disposes the compressor and starts a background thread that trims old files
 * from the folder, so it has to be the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Files;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework;
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Configuration;
using System.IO;
using Sitecore.IO;


namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
    public class AldevelDiagnosticPackageBuilder : IAldevelDiagnosticPackageBuilder
    {
        private const string SHOWCONFIG_FAILED_ERROR_MESSAGE = "An error occurred while getting the showconfig output.";
        private const string LOGS_FAILED_ERROR_MESSAGE = "An error occurred while getting Sitecore logs.";
        private const string DIAGNOSTIC_PAGE_FAILED_ERROR_MESSAGE = "An error occurred while getting the diagnostic page's output.";
        private const string SITECORE_CONFIG_FAILED_ERROR_MESSAGE = "An error occurred while copying the Sitecore.config file.";
        private const string WEB_CONFIG_FAILED_ERROR_MESSAGE = "An error occurred while copying the web config file.";
        private const string CONNECTION_STRINGS_CONFIG_FAILED_ERROR_MESSAGE = "An error occurred while copying the Connection Strings config file.";
        private const string SHOWCONFIG_FILENAME = "showconfig.xml";
        private const string TEMP_ALDEVEL_FOLDER_NAME = "Aldevel";
        private const string TEMP_DIAGNOSTIC_PACKAGE_FOLDER_NAME = "Diagnostic Packages";
        private const string DIAGNOSTIC_PACKAGE_FILENAME_TEMPLATE = "Diagnostic Package {0:yyyy-MM-dd HH-mm-ss}.zip";
        private const string ALDEVEL_DIAGNOSTIC_FILENAME = "coveodiagnostic.xml";
        private const string ALDEVEL_DIAGNOSTIC_LOG_FILENAME = "diagnosticpackage.log";
        private const string WEB_CONFIG_FILENAME = "Web.config";
        private const string WEB_CONFIG_PACKAGE_FILENAME = "Web.config.copy";
        private const string SITECORE_CONFIG_FILENAME = "Sitecore.config";
        private const string CONNECTION_STRINGS_DIAGNOSTIC_PACKAGE_FILE_NAME = "ConnectionStrings.config";

        private const string APP_CONFIG_PATH = "/App_Config";

        /// <summary>
        /// Used only by the background cleanup in DeleteOldDiagnosticPackageFiles, which runs after
        /// the package is built, so its errors go here instead of into the package's own log.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly string s_WebConfigPath = FileUtil.MapPath($"/{WEB_CONFIG_FILENAME}");
        private static readonly string s_SitecoreConfigPath = FileUtil.MapPath(APP_CONFIG_PATH + "/" + SITECORE_CONFIG_FILENAME);
        private static readonly string s_TempDirectory = FileUtil.MapPath(Settings.TempFolderPath);
        /// <summary>
        /// Static initializers run in textual order, so this must stay below s_TempDirectory:
        /// GetTempFileName reads that field and also creates the temp folder while the type
        /// initializes.
        /// </summary>
        private static readonly string s_DiagnosticLogFile = GetTempFileName(ALDEVEL_DIAGNOSTIC_LOG_FILENAME);

        // Taking two days of logs, which should be plenty of diagnostic logs
        private static DateTime s_LogStartTime => DateTime.Now.AddDays(-2);
        /// <summary>
        /// Both bounds are properties recomputed on each read, so the window is measured from the
        /// moment GetLogsFileInfo asks for it, not from when the class was loaded.
        /// </summary>
        private static DateTime s_LogEndTime => DateTime.Now;

        private readonly ICurrentSiteDatabasesWrapper m_CurrentSiteDatabasesWrapper;
        private readonly IDiagnosticPackageLogger m_DiagnosticPackageLogger;
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly IFileCompressor m_FileCompressor;
        private readonly ISitecoreFeaturesResolver m_FeaturesResolver;
        private readonly IAldevelSettings m_AldevelSettings;
        private readonly IDiagnosticPackageFileBuilder m_ConnectionStringsFileBuilder;

        /// <summary>
        /// Wires the real collaborators: the current Sitecore site supplies the databases, and the
        /// package log goes to diagnosticpackage.log in the package temp folder.
        /// </summary>
        public AldevelDiagnosticPackageBuilder()
            : this(new NativeFileCompressor(), new CurrentSiteDatabasesWrapper(new SitecoreContextWrapper().GetCurrentSite()), new SitecoreFactoryWrapper(), new DiagnosticPackageLogger(new FileInfoWrapper(s_DiagnosticLogFile)), new SitecoreFeaturesResolver(), new AldevelSettings(new SettingsWrapper()), new ConnectionStringsFileBuilder())
        {
        }

        /// <summary>
        /// Takes the four main collaborators from the caller and keeps the default features
        /// resolver, settings and connection strings builder.
        /// </summary>
        public AldevelDiagnosticPackageBuilder(IFileCompressor p_FileCompressor, ICurrentSiteDatabasesWrapper p_CurrentSiteDatabasesWrapper, ISitecoreFactory p_SitecoreFactory, IDiagnosticPackageLogger p_DiagnosticPackagePackageLogger)
            : this(p_FileCompressor, p_CurrentSiteDatabasesWrapper, p_SitecoreFactory, p_DiagnosticPackagePackageLogger, new SitecoreFeaturesResolver(), new AldevelSettings(new SettingsWrapper()), new ConnectionStringsFileBuilder())
        {
        }

        /// <summary>
        /// Both public constructors pass through here, so this is the one place the dependencies
        /// are null-checked and stored.
        /// </summary>
        internal AldevelDiagnosticPackageBuilder(IFileCompressor p_FileCompressor, ICurrentSiteDatabasesWrapper p_CurrentSiteDatabasesWrapper, ISitecoreFactory p_SitecoreFactory, IDiagnosticPackageLogger p_DiagnosticPackagePackageLogger, ISitecoreFeaturesResolver p_FeaturesResolver, IAldevelSettings p_AldevelSettings, IDiagnosticPackageFileBuilder p_ConnectionStringsFileBuilder)
        {
            Precondition.NotNull(p_FileCompressor, () => p_FileCompressor);
            Precondition.NotNull(p_CurrentSiteDatabasesWrapper, () => p_CurrentSiteDatabasesWrapper);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_DiagnosticPackagePackageLogger, () => p_DiagnosticPackagePackageLogger);
            Precondition.NotNull(p_FeaturesResolver, () => p_FeaturesResolver);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
            Precondition.NotNull(p_ConnectionStringsFileBuilder, () => p_ConnectionStringsFileBuilder);

            m_FileCompressor = p_FileCompressor;
            m_CurrentSiteDatabasesWrapper = p_CurrentSiteDatabasesWrapper;
            m_SitecoreFactory = p_SitecoreFactory;
            m_DiagnosticPackageLogger = p_DiagnosticPackagePackageLogger;
            m_FeaturesResolver = p_FeaturesResolver;
            m_AldevelSettings = p_AldevelSettings;
            m_ConnectionStringsFileBuilder = p_ConnectionStringsFileBuilder;

            // Set so that disposing the compressor, which Build does, also removes the files it
            // was given; most Add methods pass it temporary copies or generated files, and
            // AddLogsFromSelf passes the package log itself.
            m_FileCompressor.DeleteOriginalFilesOnDispose = true;
        }

        /// <summary>
        /// Writes the showconfig output to a temp file and registers it. An exception is logged
        /// with a fixed message and the builder is still returned, so the package is later built
        /// without this file.
        /// </summary>
        public IAldevelDiagnosticPackageBuilder AddShowConfigFile()
        {
            try
            {
                IFileInfo showConfig = CreateShowConfigFileInfo();
                m_FileCompressor.AddFile(showConfig);
            }
            catch (Exception o_ShowConfigBuildException)
            {
                m_DiagnosticPackageLogger.Error(SHOWCONFIG_FAILED_ERROR_MESSAGE, o_ShowConfigBuildException);
            }

            return this;
        }

        public IAldevelDiagnosticPackageBuilder AddWebConfigFile()
        {
            try
            {
                IFileInfo showConfig = CreateWebConfigFileInfo(s_WebConfigPath);
                m_FileCompressor.AddFile(showConfig);
            }
            catch (Exception o_ShowConfigBuildException)
            {
                m_DiagnosticPackageLogger.Error(WEB_CONFIG_FAILED_ERROR_MESSAGE, o_ShowConfigBuildException);
            }

            return this;
        }

        public IAldevelDiagnosticPackageBuilder AddSitecoreConfigFile()
        {
            try
            {
                // Only added when the features resolver reports a Sitecore.config; otherwise the
                // call adds nothing and logs nothing.
                if (m_FeaturesResolver.HasSitecoreConfigFile())
                {
                    IFileInfo sitecoreConfig = CreateSitecoreConfigFileInfo(s_SitecoreConfigPath);
                    m_FileCompressor.AddFile(sitecoreConfig);
                }
            }
            catch (Exception o_ShowConfigBuildException)
            {
                m_DiagnosticPackageLogger.Error(SITECORE_CONFIG_FAILED_ERROR_MESSAGE, o_ShowConfigBuildException);
            }

            return this;
        }

        /// <summary>
        /// With the default ConnectionStringsFileBuilder, the file written here has User ID and
        /// Password taken out of each SQL connection string before serializing.
        /// </summary>
        public IAldevelDiagnosticPackageBuilder AddConnectionStringsConfigFile()
        {
            try
            {
                IFileInfo connectionStringsConfig = CreateConnectionStringsConfigFileInfo();
                m_FileCompressor.AddFile(connectionStringsConfig);
            }
            catch (Exception o_ConnectionStringsConfigBuildException)
            {
                m_DiagnosticPackageLogger.Error(CONNECTION_STRINGS_CONFIG_FAILED_ERROR_MESSAGE, o_ConnectionStringsConfigBuildException);
            }

            return this;
        }

        public IAldevelDiagnosticPackageBuilder AddLogs(ILogsRetriever p_LogsRetriever)
        {
            // The null check sits outside the try block, so a missing retriever throws to the
            // caller instead of being logged.
            Precondition.NotNull(p_LogsRetriever, () => p_LogsRetriever);

            try
            {
                // The log copies are made while this walks the sequence from GetLogsFileInfo. An
                // exception partway stops the loop, and the files added before it stay registered
                // with the compressor.
                GetLogsFileInfo(p_LogsRetriever).ForEach(logFile =>
                {
                    m_FileCompressor.AddFile(logFile);
                });
            }
            catch (Exception o_LogsBuildException)
            {
                m_DiagnosticPackageLogger.Error(LOGS_FAILED_ERROR_MESSAGE, o_LogsBuildException);
            }

            return this;
        }

        public IAldevelDiagnosticPackageBuilder AddDiagnosticPage(IAldevelDiagnosticFileFactory p_AldevelDiagnosticFileFactory)
        {
            // As in AddLogs, a null factory throws to the caller rather than being logged.
            Precondition.NotNull(p_AldevelDiagnosticFileFactory, () => p_AldevelDiagnosticFileFactory);

            try
            {
                IFileInfo diagnosticPage = CreateAldevelDiagnosticFileInfo(p_AldevelDiagnosticFileFactory);
                m_FileCompressor.AddFile(diagnosticPage);
            }
            catch (Exception o_DiagnosticPackageBuildException)
            {
                m_DiagnosticPackageLogger.Error(DIAGNOSTIC_PAGE_FAILED_ERROR_MESSAGE, o_DiagnosticPackageBuildException);
            }

            return this;
        }

        /// <summary>
        /// Has no try block, so a failure here reaches the caller. The log line is written first,
        /// so the file already holds it when it is registered.
        /// </summary>
        public IAldevelDiagnosticPackageBuilder AddLogsFromSelf()
        {
            m_DiagnosticPackageLogger.Log("Adding this log file.");
            m_FileCompressor.AddFile(m_DiagnosticPackageLogger.LogFileInfo);

            return this;
        }

        /// <summary>
        /// Any compression error is wrapped in CouldNotBuildDiagnosticPackageException. The
        /// compressor is disposed whether or not compression succeeded, and old-file cleanup starts
        /// only on success because the throw skips it.
        /// </summary>
        public IFileInfo Build()
        {
            m_DiagnosticPackageLogger.Log($"Build package at {DateTime.Now}.");
            m_DiagnosticPackageLogger.Log($"Number of packaged files {m_FileCompressor.NumberOfFiles}.");
            IFileInfo diagnosticPackage;
            try
            {
                // The name carries the build time to the second in yyyy-MM-dd HH-mm-ss form, so
                // package names sort by build time and two builds within one second get the same
                // path.
                string diagnosticPackageFilePath = GetTempFileName(string.Format(DIAGNOSTIC_PACKAGE_FILENAME_TEMPLATE, DateTime.Now));
                diagnosticPackage = m_FileCompressor.CompressFiles(diagnosticPackageFilePath);
            }
            catch (Exception o_Exception)
            {
                throw new CouldNotBuildDiagnosticPackageException(o_Exception);
            }
            finally
            {
                m_FileCompressor.Dispose();
            }
            // Runs after the new zip is written, so with a keep count of one or more that zip is
            // the most recently written file and falls inside the kept set.
            DeleteOldDiagnosticPackageFiles();
            return diagnosticPackage;
        }

        private IFileInfo CreateAldevelDiagnosticFileInfo(IAldevelDiagnosticFileFactory p_AldevelDiagnosticFileFactory)
        {
            m_DiagnosticPackageLogger.Log("Generating diagnostic page's output.");
            // The path is fixed, so each run targets the same diagnostic page file; the default
            // factory opens it with FileMode.Create and replaces the earlier one.
            string diagnosticPageFilePath = GetTempFileName(ALDEVEL_DIAGNOSTIC_FILENAME);
            return p_AldevelDiagnosticFileFactory.CreateAldevelDiagnosticFileInfo(diagnosticPageFilePath, m_CurrentSiteDatabasesWrapper);
        }

        private IFileInfo CreateShowConfigFileInfo()
        {
            m_DiagnosticPackageLogger.Log("Getting Sitecore's showconfig output.");
            string showConfigFilePath = GetTempFileName(SHOWCONFIG_FILENAME);
            // The file is generated rather than copied: the configuration returned by the Sitecore
            // factory is saved straight to the temp path.
            m_SitecoreFactory.GetConfiguration().Save(showConfigFilePath);
            return new FileInfoWrapper(showConfigFilePath);
        }

        private IFileInfo CreateSitecoreConfigFileInfo(string p_Path)
        {
            m_DiagnosticPackageLogger.Log("Getting Sitecore's Sitecore.config file.");
            return new FileInfoWrapper(CreateTemporaryFileCopy(p_Path, SITECORE_CONFIG_FILENAME));
        }

        private IFileInfo CreateWebConfigFileInfo(string p_Path)
        {
            m_DiagnosticPackageLogger.Log("Copying Sitecore's web config.");
            return new FileInfoWrapper(CreateTemporaryFileCopy(p_Path, WEB_CONFIG_PACKAGE_FILENAME));
        }

        private IFileInfo CreateConnectionStringsConfigFileInfo()
        {
            m_DiagnosticPackageLogger.Log("Copying Sitecore's Connection Strings config.");
            string filePath = GetTempFileName(CONNECTION_STRINGS_DIAGNOSTIC_PACKAGE_FILE_NAME);
            // The builder writes the file itself and returns its file info, which
            // AddConnectionStringsConfigFile registers as is.
            return m_ConnectionStringsFileBuilder.Build(filePath);
        }

        private IEnumerable<IFileInfo> GetLogsFileInfo(ILogsRetriever p_LogsRetriever)
        {
            m_DiagnosticPackageLogger.Log("Copying Sitecore log files.");
            // Select is deferred, so the copying runs each time logsToZip is enumerated, first by
            // Count() below and again in AddLogs. Overwrite set to true lets the second pass
            // replace the first pass's copies.
            IEnumerable<IFileInfo> logsToZip = p_LogsRetriever.GetLogsBetween(s_LogStartTime, s_LogEndTime).Select(logFile =>
            {
                string targetFilePath = GetTempFileName(logFile.Name);
                return logFile.CopyTo(targetFilePath, true);
            });
            // Count() enumerates the query, so it performs the copies, and it reports how many
            // logs fell inside the two-day window.
            m_DiagnosticPackageLogger.Log($"Copied {logsToZip.Count()} files");
            return logsToZip;
        }

        /// <summary>
        /// Copies a file on disk into the temp folder under the given name, overwriting any copy
        /// left from an earlier run, and returns the copy's FileInfo. A missing source throws
        /// FileNotFoundException, which the calling Add method logs.
        /// </summary>
        private FileInfo CreateTemporaryFileCopy(string p_Source, string p_TargetFileName)
        {
            FileInfo file = new FileInfo(p_Source);
            string targetFilePath = GetTempFileName(p_TargetFileName);
            return file.CopyTo(targetFilePath, true);
        }

        private static string EnsureTempFolder()
        {
            // For example "<temp>/Aldevel/Diagnostic Packages". Created on demand, so callers
            // never need it to exist beforehand.
            string tempDirectory = Path.Combine(s_TempDirectory, TEMP_ALDEVEL_FOLDER_NAME, TEMP_DIAGNOSTIC_PACKAGE_FOLDER_NAME);
            DirectoryInfo tempDirInfo = new DirectoryInfo(tempDirectory);
            if (!tempDirInfo.Exists)
            {
                tempDirInfo.Create();
            }
            return tempDirectory;
        }

        /// <summary>
        /// Every temp path goes through here, so the folder is checked, and recreated if needed, on
        /// each call.
        /// </summary>
        private static string GetTempFileName(string p_FileName)
        {
            return Path.Combine(EnsureTempFolder(), p_FileName);
        }

        /// <summary>
        /// Build does not wait for this thread, so the package can be returned while the cleanup is
        /// still running.
        /// </summary>
        private void DeleteOldDiagnosticPackageFiles()
        {
            var deletionThread = new Thread(() =>
            {
                try
                {
                    // Marked as background so an unfinished cleanup does not keep the process
                    // alive at shutdown.
                    Thread.CurrentThread.IsBackground = true;
                    DirectoryInfo tempFolder = new DirectoryInfo(EnsureTempFolder());
                    // Every file in the folder counts, including temp copies, the package log and
                    // zips. Files are sorted newest first by last write time, and all after the
                    // first MaximumOldDiagnosticPackagesToKeep are deleted. With a setting of 5
                    // and 8 files, the 3 oldest go; with 5 files or fewer, nothing is deleted.
                    var filesToDelete = tempFolder.GetFiles().OrderByDescending(x => x.LastWriteTime).Skip(m_AldevelSettings.MaximumOldDiagnosticPackagesToKeep);

                    foreach (var fileToDelete in filesToDelete)
                    {
                        fileToDelete.Delete();
                    }
                }
                catch (Exception o_Exception)
                {
                    // The try wraps the whole loop, so one failed delete stops the remaining
                    // deletions; only the exception message is logged.
                    s_Logger.Error($"An error has occurred while deleting old Diagnostic Package files. {o_Exception.Message}");
                }
            });

            deletionThread.Start();
        }
    }
}
