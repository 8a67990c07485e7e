/*
 * Compares the enabled Aldevel config file names against a fixed list of seven required files, and
 * exposes both the loaded names and the required ones that no loaded name covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.Fetcher;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class LoadedAldevelConfigFiles : ILoadedAldevelConfigFiles
  {
    /// <summary>
    /// Read once in the constructor, so later changes to the enabled files are not seen by this
    /// instance.
    /// </summary>
    private readonly IEnumerable<string> m_LoadedFiles;

    private readonly IEnumerable<String> REQUIRED_CONFIG_FILES = new[]
                                                                   {
                                                                     "Aldevel.CloudPlatformClient.config",
                                                                     "Aldevel.CloudPlatformClient.Custom.config",
                                                                     "Aldevel.SearchProvider.config",
                                                                     "Aldevel.SearchProvider.Licensing.config",
                                                                     "Aldevel.SearchProvider.Rest.config",
                                                                     "Aldevel.SearchProvider.Rest.Custom.config",
                                                                     "Aldevel.UI.Controls.config"
                                                                   };

    public LoadedAldevelConfigFiles()
      : this(new AldevelConfigFetcher())
    {
    }

    /// <summary>
    /// Internal so that a substitute fetcher can be supplied; the public constructor passes a new
    /// AldevelConfigFetcher.
    /// </summary>
    internal LoadedAldevelConfigFiles(IAldevelConfigFetcher p_AldevelConfigFetcher)
    {
      Precondition.NotNull(p_AldevelConfigFetcher, () => p_AldevelConfigFetcher);

      this.m_LoadedFiles = p_AldevelConfigFetcher.GetEnabledAldevelConfigFileNames();
    }

    public IEnumerable<string> GetLoadedAldevelConfigFiles()
    {
      // Returns the sequence obtained at construction as is, without copying or filtering.
      return this.m_LoadedFiles;
    }

    /// <summary>
    /// Lazily yields the required names in list order; for example, if only
    /// Aldevel.SearchProvider.config is loaded, the other six names come back.
    /// </summary>
    public IEnumerable<string> GetMissingAldevelConfigFiles()
    {
      // The substring test means "Aldevel.SearchProvider.Rest.config" is also satisfied by a name
      // like "X.Aldevel.SearchProvider.Rest.config"; an empty loaded list reports every required
      // file missing.
      return this.REQUIRED_CONFIG_FILES.Where(requiredFile => !this.m_LoadedFiles.Any(loaded => loaded.Contains(requiredFile)));
    }
  }
}
