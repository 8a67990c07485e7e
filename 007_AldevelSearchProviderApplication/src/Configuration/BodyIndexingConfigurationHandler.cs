using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>Represents a handler for manipulating the body indexing configuration file.</summary>
  public class BodyIndexingConfigurationHandler : ConfigurationFileHandler<BodyIndexingConfigurationValues>
  {
    /// <summary>Initializes a new instance of the <see cref="BodyIndexingConfigurationHandler"/> class.</summary>
    /// <param name="p_ConfigurationFilePath">The path to the configuration file.</param>
    /// <param name="p_SitecoreFeaturesResolver">A Sitecore features resolver.</param>
    public BodyIndexingConfigurationHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : this(p_ConfigurationFilePath, p_SitecoreFeaturesResolver, new BodyIndexingConfigurationUpdaterFactory())
    {
    }

    /// <summary>Initializes a new instance of the <see cref="BodyIndexingConfigurationHandler"/> class.</summary>
    /// <param name="p_ConfigurationFilePath">The path to the configuration file.</param>
    /// <param name="p_SitecoreFeaturesResolver">A Sitecore features resolver.</param>
    /// <param name="p_BodyIndexingConfigurationUpdaterFactory">A factory for body indexing configuration file updaters.</param>
    internal BodyIndexingConfigurationHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, IBodyIndexingConfigurationUpdaterFactory p_BodyIndexingConfigurationUpdaterFactory)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      Aldevel.Framework.CNL.Precondition.NotNull(p_BodyIndexingConfigurationUpdaterFactory, () => p_BodyIndexingConfigurationUpdaterFactory);

      m_BodyIndexingConfigurationUpdaterFactory = p_BodyIndexingConfigurationUpdaterFactory;
    }

    /// <summary>Returns the file content as an object.</summary>
    /// <param name="p_FileContent">The file content.</param>
    /// <returns>The file content as an object.</returns>
    protected override BodyIndexingConfigurationValues ReadFileContent([ValidatedNotNull] XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      Aldevel.Framework.CNL.Precondition.NotNull(p_FileContent, () => p_FileContent);

      // A fresh updater is created over each document, so no state carries over between reads and
      // writes.
      var bodyIndexingConfigurationUpdater = m_BodyIndexingConfigurationUpdaterFactory.Create(p_FileContent);

      var fileContent = new BodyIndexingConfigurationValues
      {
        BodyIndexingType = bodyIndexingConfigurationUpdater.IsRichBodyIndexingEnabled()
                             ? BodyIndexingConfigurationType.Rich
                             : BodyIndexingConfigurationType.None
      };

      s_Logger.TraceExiting("ReadFileContent");
      return fileContent;
    }

    /// <summary>Updates the content of the file using the object given.</summary>
    /// <param name="p_FileContent">The file content to update.</param>
    /// <param name="p_Values">The values used to update the file content.</param>
    protected override void UpdateFileContent([ValidatedNotNull] XmlDocument p_FileContent, [ValidatedNotNull] BodyIndexingConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      Aldevel.Framework.CNL.Precondition.NotNull(p_FileContent, () => p_FileContent);
      Aldevel.Framework.CNL.Precondition.NotNull(p_Values, () => p_Values);

      var bodyIndexingConfigurationUpdater = m_BodyIndexingConfigurationUpdaterFactory.Create(p_FileContent);

      // None removes rich body indexing and Rich adds it.
      switch (p_Values.BodyIndexingType)
      {
        case BodyIndexingConfigurationType.None:
          bodyIndexingConfigurationUpdater.RemoveRichBodyIndexing();
          break;

        case BodyIndexingConfigurationType.Rich:
          bodyIndexingConfigurationUpdater.AddRichBodyIndexing();
          break;

        // An unrecognised value leaves the document unchanged and only logs a warning.
        default:
          s_Logger.Warn("Cannot configure body indexing. Value \"{0}\" is not supported.", p_Values.BodyIndexingType);
          break;
      }

      s_Logger.TraceExiting("UpdateFileContent");
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly IBodyIndexingConfigurationUpdaterFactory m_BodyIndexingConfigurationUpdaterFactory;
  }
}
