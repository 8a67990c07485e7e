/*
 * Creates configuration file handlers on demand, either for a configuration file or for its
 * example counterpart. The folder is resolved once in the constructor. Each CreateFileHandler call
 * joins that folder with the application base directory and the chosen file name, then passes the
 * full path to the supplied constructor delegate.
 */
using System;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  public class ConfigurationFileHandlerFactory<T> : IConfigurationFileHandlerFactory<T> where T : class
  {
    public ConfigurationFileHandlerFactory(Func<string, IConfigurationFileHandler<T>> p_ConstructorDelegate, string p_ExampleFilePath, string p_ConfigFilePath, IConfigFolderPathResolver p_ConfigFolderPathResolver)
    {
      Aldevel.Framework.CNL.Precondition.NotNull(p_ConstructorDelegate, () => p_ConstructorDelegate);
      Aldevel.Framework.CNL.Precondition.NotEmpty(p_ExampleFilePath, () => p_ExampleFilePath);
      Aldevel.Framework.CNL.Precondition.NotEmpty(p_ConfigFilePath, () => p_ConfigFilePath);
      Aldevel.Framework.CNL.Precondition.NotNull(p_ConfigFolderPathResolver, () => p_ConfigFolderPathResolver);

      m_ConstructorDelegate = p_ConstructorDelegate;
      m_ExampleFilePath = p_ExampleFilePath;
      m_ConfigFilePath = p_ConfigFilePath;
      
      // The folder is resolved from the real config file path only. The example file name is later
      // combined with this same folder.
      m_AldevelConfigFolderPath = p_ConfigFolderPathResolver.GetAldevelConfigFolderRelativePath(m_ConfigFilePath);
    }

    public IConfigurationFileHandler<T> CreateFileHandler(bool p_IsUpdatingExampleFile)
    {
      // For example, base directory C:\site\, folder App_Config\Include and the example file give
      // C:\site\App_Config\Include\<example file>. If a later part is rooted, Path.Combine drops
      // the earlier parts.
      var fullPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_AldevelConfigFolderPath, p_IsUpdatingExampleFile ? m_ExampleFilePath : m_ConfigFilePath);
      return m_ConstructorDelegate.Invoke(fullPath);
    }

    private readonly Func<string, IConfigurationFileHandler<T>> m_ConstructorDelegate;
    private readonly string m_ExampleFilePath;
    private readonly string m_ConfigFilePath;
    private readonly string m_AldevelConfigFolderPath;
  }
}
