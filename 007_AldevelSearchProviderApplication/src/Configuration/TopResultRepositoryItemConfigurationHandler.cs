/*
 * Reads the top-results folder path from a parsed configuration document into a values object and
 * writes it back. A blank setting is replaced by a default folder on reading but never on writing.
 * A values object from ReadFileContent can therefore be passed straight to UpdateFileContent.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using System.Reflection;
using System.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Maps the single "Aldevel.TopResults.FolderPath" setting of the search configuration file to
  /// and from a values object.
  /// </summary>
  public class TopResultRepositoryItemConfigurationHandler : ConfigurationFileHandler<TopResultRepositoryItemConfigurationValues>
  {
    public TopResultRepositoryItemConfigurationHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
    }

    protected override TopResultRepositoryItemConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      var l_Values = new TopResultRepositoryItemConfigurationValues();

      // A null document yields values whose Path stays null, and no default is applied.
      if (p_FileContent != null)
      {
        var l_Path = AldevelIndexConfigurationUtilities.GetSettingValue(p_FileContent, "Aldevel.TopResults.FolderPath");
        l_Path = AldevelIndexConfigurationUtilities.TrimValue(l_Path);

        // An absent or empty value after trimming falls back to the default Top Results folder.
        if (string.IsNullOrEmpty(l_Path))
        {
          l_Path = "/sitecore/system/Modules/Aldevel/Top Results";
        }

        l_Values.Path = l_Path;
      }

      s_Logger.TraceExiting("ReadFileContent");

      return l_Values;
    }

    protected override void UpdateFileContent(XmlDocument p_FileContent, TopResultRepositoryItemConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      // Unlike ReadFileContent, updating rejects a null document or values object.
      Precondition.NotNull(p_FileContent, () => () => p_FileContent);
      Precondition.NotNull(p_Values, () => () => p_Values);

        // Path is written as given, without trimming or defaulting.
        AldevelIndexConfigurationUtilities.SetSettingValue(p_FileContent, "Aldevel.TopResults.FolderPath", p_Values.Path);

      s_Logger.TraceExiting("UpdateFileContent");
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
  }
}
