/*
 * Finds Aldevel configuration files in the config folders supplied by IConfigFolderPathResolver.
 * Each virtual folder path is mapped to a physical one through the HTTP context, and every
 * subfolder is searched. Enabled files match "*Aldevel*.config" and examples match
 * "*Aldevel*.config.example". GetAldevelConfigFileStates pairs each example with the enabled file
 * it maps to and reports whether that file exists. Results are lazy LINQ queries, so the file
 * system is read when they are enumerated, and again each time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.Files;
using Aldevel.Framework.Http;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Configuration.Fetcher
{
  public class AldevelConfigFetcher : IAldevelConfigFetcher
  {
    private const string SWITCH_MASTER_TO_WEB_EXAMPLE_CONFIG_FILE_NAME = "SwitchMasterToWeb.Aldevel.config.example";
    /// <summary>
    /// The enabled pattern also matches names like "X.Aldevel.config" but not "*.config.example",
    /// because the pattern must end in ".config".
    /// </summary>
    internal static readonly string s_EnabledConfigFileSearchPattern = "*Aldevel*.config";
    internal static readonly string s_ExampleConfigFileSearchPattern = "*Aldevel*.config.example";

    private readonly IConfigFolderPathResolver m_ConfigFolderPathResolver;
    private readonly IHttpContext m_HttpContext;
    private readonly IDirectory m_Directory;
    private readonly IFileInfoFactory m_FileInfoFactory;

    /// <summary>
    /// Examples named here are left out of the file states, matched by exact file name.
    /// </summary>
    private readonly List<string> m_ShouldNotBeRenamedFileNames = new List<string>
    {
      SWITCH_MASTER_TO_WEB_EXAMPLE_CONFIG_FILE_NAME
    };

    /// <summary>
    /// Captures System.Web.HttpContext.Current at construction time.
    /// </summary>
    public AldevelConfigFetcher()
      : this(new ConfigFolderPathResolver(), new HttpContext(System.Web.HttpContext.Current), new DirectoryWrapper(), new FileInfoFactory())
    {
    }

    internal AldevelConfigFetcher(IConfigFolderPathResolver p_ConfigFolderPathResolver, IHttpContext p_HttpContext, IDirectory p_Directory, IFileInfoFactory p_FileInfoFactory)
    {
      Precondition.NotNull(p_ConfigFolderPathResolver, () => p_ConfigFolderPathResolver);
      Precondition.NotNull(p_HttpContext, () => p_HttpContext);
      Precondition.NotNull(p_Directory, () => p_Directory);
      Precondition.NotNull(p_FileInfoFactory, () => p_FileInfoFactory);

      m_ConfigFolderPathResolver = p_ConfigFolderPathResolver;
      m_HttpContext = p_HttpContext;
      m_Directory = p_Directory;
      m_FileInfoFactory = p_FileInfoFactory;
    }

    public IEnumerable<string> GetEnabledAldevelConfigFileNames()
    {
      // Returns bare file names, so the same name found in two folders appears twice.
      return GetAldevelConfigFileNamesByPattern(s_EnabledConfigFileSearchPattern);
    }

    public IEnumerable<string> GetExamplesAldevelConfigFilePaths()
    {
      return GetAldevelConfigFilePathsByPattern(s_ExampleConfigFileSearchPattern);
    }

    public IEnumerable<AldevelConfigFileState> GetAldevelConfigFileStates()
    {
      return GetExamplesAldevelConfigFilePaths()
        .Where(exampleFilePath =>
               {
                 var exampleFileNameWithoutPath = Path.GetFileName(exampleFilePath);
                 // The check uses the name without its folder, so the excluded example is skipped
                 // in whichever config folder it sits.
                 return !m_ShouldNotBeRenamedFileNames.Contains(exampleFileNameWithoutPath);
               })
        .Select(exampleFilePath =>
                {
                  // Example "C:\App\Config\A.Aldevel.config.example" maps to
                  // "C:\App\Config\A.Aldevel.config" by dropping the last extension.
                  var mappedEnabledFilePath = MapExampleFilePathToEnabledFilePath(exampleFilePath);
                  // IsEnabled reflects whether the enabled file exists at the moment each state is
                  // produced.
                  return new AldevelConfigFileState
                         {
                           ExampleConfigFileName = Path.GetFileName(exampleFilePath),
                           ExampleConfigFilePath = exampleFilePath,
                           EnabledConfigFileName = Path.GetFileName(mappedEnabledFilePath),
                           EnabledConfigFilePath = mappedEnabledFilePath,
                           IsEnabled = m_FileInfoFactory.GetFileInfo(mappedEnabledFilePath).Exists
                         };
                }
    );
    }

    private string MapExampleFilePathToEnabledFilePath(string p_AldevelConfigExampleFilePath)
    {
      var exampleFileName = Path.GetFileName(p_AldevelConfigExampleFilePath);
      // Removing the file name from the full path leaves the folder with its trailing separator,
      // for example "C:\App\Config\". Path.Combine joins that without adding another separator.
      var directoryName = p_AldevelConfigExampleFilePath.Replace(exampleFileName, "");
      // GetFileNameWithoutExtension drops only the final ".example".
      var filename = Path.GetFileNameWithoutExtension(p_AldevelConfigExampleFilePath);
      return Path.Combine(directoryName, filename);
    }

    private IEnumerable<string> GetAldevelConfigFilePathsByPattern(string p_FileSearchPattern)
    {
      // SearchOption.AllDirectories also returns matches from folders nested below each config
      // folder.
      return GetAldevelConfigFoldersFullPaths().SelectMany(path => m_Directory.GetFiles(path, p_FileSearchPattern, SearchOption.AllDirectories));
    }

    private IEnumerable<string> GetAldevelConfigFileNamesByPattern(string p_FileSearchPattern)
    {
      return GetAldevelConfigFoldersFullPaths().SelectMany(path => m_Directory.GetFiles(path, p_FileSearchPattern, SearchOption.AllDirectories)).Select(Path.GetFileName);
    }

    private IEnumerable<string> GetAldevelConfigFoldersFullPaths()
    {
      // Server.MapPath turns each virtual folder path into the physical folder that GetFiles can
      // search.
      return m_ConfigFolderPathResolver.GetAldevelConfigFoldersPaths().Select(path => m_HttpContext.Server.MapPath(path));
    }
  }
}
