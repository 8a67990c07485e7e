/*
 * Builds the full paths of the configuration files the service APIs read and write. Every public
 * method passes its file name to BuildPath, which joins the site root, the folder the resolver
 * returns for that name, and the name itself.
 */
using System;
using System.IO;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.Resolver;

namespace Aldevel.SearchProvider.Configuration.PathBuilders
{
  /// <summary>
  /// Each file lies in the site's Aldevel configuration folder that the resolver picks for its name
  /// (custom files in App_Config\Include\Aldevel).
  /// </summary>
  public class ConfigurationFilePathBuilder : IConfigurationFilePathBuilder
  {
    internal const string SEARCH_PROVIDER_FILE_NAME = "Aldevel.SearchProvider.Custom.config";
    internal const string REST_FILE_NAME = "Aldevel.SearchProvider.Rest.Custom.config";
    internal const string CLOUD_PLATFORM_FILE_NAME = "Aldevel.CloudPlatformClient.Custom.config";
    internal const string CONFIG_SERVICE_FILE_NAME = "Aldevel.Service.Api.ConfigService.config";
    internal const string INDEX_SERVICE_FILE_NAME = "Aldevel.Service.Api.IndexService.config";
    internal const string INCLUDE_FIELDS_FILE_NAME = "Aldevel.SearchProvider.IncludeFields.Custom.config";

    private readonly IConfigFolderPathResolver m_ConfigFolderPathResolver;
    private readonly string m_SiteRootPath;

    /// <summary>
    /// By default the site root is the application's base directory.
    /// </summary>
    public ConfigurationFilePathBuilder() : this(new ConfigFolderPathResolver(), AppDomain.CurrentDomain.BaseDirectory)
    {
    }

    /// <summary>
    /// Rejects a null resolver and an empty root, so BuildPath never combines with a missing root.
    /// </summary>
    internal ConfigurationFilePathBuilder(IConfigFolderPathResolver p_ConfigFolderPathResolver, string p_SiteRootPath)
    {
      Precondition.NotNull(p_ConfigFolderPathResolver, () => p_ConfigFolderPathResolver);
      Precondition.NotEmpty(p_SiteRootPath, () => p_SiteRootPath);

      m_ConfigFolderPathResolver = p_ConfigFolderPathResolver;
      m_SiteRootPath = p_SiteRootPath;
    }

    public string BuildSearchProviderPath()
    {
      return BuildPath(SEARCH_PROVIDER_FILE_NAME);
    }

    public string BuildRestPath()
    {
      return BuildPath(REST_FILE_NAME);
    }

    public string BuildCloudPlatformPath()
    {
      return BuildPath(CLOUD_PLATFORM_FILE_NAME);
    }

    public string BuildConfigServicePath()
    {
      return BuildPath(CONFIG_SERVICE_FILE_NAME);
    }

    public string BuildIndexServicePath()
    {
      return BuildPath(INDEX_SERVICE_FILE_NAME);
    }

    public string BuildIncludeFieldsPath()
    {
      return BuildPath(INCLUDE_FIELDS_FILE_NAME);
    }

    private string BuildPath(string p_FileName)
    {
      // For example, a root of C:\site\ and a resolver answer of App_Config\Include\Aldevel give
      // C:\site\App_Config\Include\Aldevel\Aldevel.SearchProvider.Custom.config. Path.Combine
      // discards the earlier parts when a later one is rooted, so an absolute folder from the
      // resolver replaces the site root.
      return Path.Combine(m_SiteRootPath, m_ConfigFolderPathResolver.GetAldevelConfigFolderRelativePath(p_FileName), p_FileName);
    }
  }
}
