/*
 * Activates the instance by moving example configuration files to their enabled paths. Whether the
 * instance counts as activated depends on whether any of the product's search indexes can be
 * fetched, not on the files, and any fetch error counts as not activated. The strict rename
 * refuses when the instance counts as activated or when any file is already enabled. The
 * disabled-only rename moves whatever is still disabled without those checks. Both report the
 * moved file names, and the disabled-only rename also reports the files it left.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.Fetcher;
using Aldevel.Framework.Files;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    internal class ConfigurationFilesRenamer : IConfigurationFilesRenamer
    {
        private readonly IFileInfoFactory m_FileInfoFactory;

        private readonly IAldevelConfigFetcher m_AldevelConfigFetcher;

        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

        public ConfigurationFilesRenamer()
            : this(new FileInfoFactory(), new AldevelConfigFetcher(), new AldevelIndexFetcher())
        {
        }

        internal ConfigurationFilesRenamer(IFileInfoFactory p_FileInfoFactory, IAldevelConfigFetcher p_AldevelConfigFetcher, IAldevelIndexFetcher p_AldevelIndexFetcher)
        {
            Precondition.NotNull(p_FileInfoFactory, () => p_FileInfoFactory);
            Precondition.NotNull(p_AldevelConfigFetcher, () => p_AldevelConfigFetcher);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

            m_FileInfoFactory = p_FileInfoFactory;
            m_AldevelConfigFetcher = p_AldevelConfigFetcher;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
        }

        public bool IsActivated()
        {
            return IsAldevelActivated();
        }

        public ActivatedInstanceState RenameAllConfigurationFiles()
        {
            // The states are listed once, so the checks and the renames below work on the same
            // snapshot.
            IList<AldevelConfigFileState> aldevelConfigFileStates = m_AldevelConfigFetcher.GetAldevelConfigFileStates().ToList();
            IList<AldevelConfigFileState> activatedAldevelConfigFileStates = aldevelConfigFileStates.Where(state => state.IsEnabled).ToList();
            
            // Two refusals share one code: indexes already present, or some files already enabled.
            // On success every file is moved and none is skipped.
            if (!IsAldevelActivated())
            {
                if (!activatedAldevelConfigFileStates.Any())
                {
                    aldevelConfigFileStates.ForEach(RenameFileFromState);

                    return new ActivatedInstanceState { SkippedFiles = new List<string>(), EnabledFiles = aldevelConfigFileStates.Select(state => state.ExampleConfigFileName).ToList() };
                }

                // The enabled states are joined by their string forms into the message.
                throw new CouldNotActivateInstanceException("INSTANCE_ALREADY_ACTIVATED", string.Format("The instance already has activated files: {0}", string.Join(", ", activatedAldevelConfigFileStates)));
            }

            throw new CouldNotActivateInstanceException("INSTANCE_ALREADY_ACTIVATED", "Aldevel for Sitecore is already activated on the Sitecore instance.");
        }

        public ActivatedInstanceState RenameDisabledConfigurationFiles()
        {
            var aldevelConfigFileStates = m_AldevelConfigFetcher.GetAldevelConfigFileStates().ToList();
            var activatedAldevelConfigFileStates = aldevelConfigFileStates.Where(state => state.IsEnabled).ToList();
            var disabledAldevelConfigFileStates = aldevelConfigFileStates.Where(state => !state.IsEnabled).ToList();

            // Enabled files are left untouched and reported as skipped under their enabled names,
            // while moved files are reported under their example names.
            disabledAldevelConfigFileStates.ForEach(RenameFileFromState);

            return new ActivatedInstanceState { SkippedFiles = activatedAldevelConfigFileStates.Select(state => state.EnabledConfigFileName).ToList(), EnabledFiles = disabledAldevelConfigFileStates.Select(state => state.ExampleConfigFileName).ToList() };
        }

        private void RenameFileFromState(AldevelConfigFileState p_State)
        {
            IFileInfo fileInfo = m_FileInfoFactory.GetFileInfo(p_State.ExampleConfigFilePath);
            fileInfo.MoveTo(p_State.EnabledConfigFilePath);
        }

        private bool IsAldevelActivated()
        {
            // Any exception while fetching indexes is swallowed and read as not activated, so a
            // fetch failure lets the strict rename go ahead.
            try
            {
                IEnumerable<ISearchIndex> aldevelSearchIndexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes();
                return aldevelSearchIndexes.Any();
            }
            catch
            {
                return false;
            }
        }
    }
}
