using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>Represents a handler for manipulating the farm name configuration file.</summary>
  public class FarmNameConfigurationHandler : ConfigurationFileHandler<FarmNameConfigurationValue>
  {
    /// <summary>Initializes a new instance of the <see cref="FarmNameConfigurationHandler"/> class.</summary>
    /// <param name="p_ConfigurationFilePath">The path to the configuration file.</param>
    /// <param name="p_SitecoreFeaturesResolver">A Sitecore features resolver.</param>
    public FarmNameConfigurationHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      // The farm name lives under defaultIndexConfiguration. The same path is used for both
      // reading and writing.
      m_FarmNameElementPath = new XmlElementPath 
      { 
        "configuration", 
        "sitecore", 
        "aldevel", 
        "defaultIndexConfiguration", 
        "farmName" 
      };
    }

    /// <summary>Returns the file content as an object.</summary>
    /// <param name="p_FileContent">The file content.</param>
    /// <returns>The file content as an object.</returns>
    protected override FarmNameConfigurationValue ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");

      var fileContent = new FarmNameConfigurationValue();

      // A null document yields a null FarmName rather than an exception.
      if (p_FileContent != null)
      {
        fileContent.FarmName = p_FileContent.GetNodeInnerText(m_FarmNameElementPath).TrimValue();
      }

      s_Logger.TraceExiting("ReadFileContent");
      return fileContent;
    }

    /// <summary>Updates the content of the file using the object given.</summary>
    /// <param name="p_FileContent">The file content to update.</param>
    /// <param name="p_Values">The values used to update the file content.</param>
    protected override void UpdateFileContent([ValidatedNotNull] XmlDocument p_FileContent, [ValidatedNotNull] FarmNameConfigurationValue p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      Aldevel.Framework.CNL.Precondition.NotNull(p_FileContent, () => p_FileContent);
      Aldevel.Framework.CNL.Precondition.NotNull(p_Values, () => p_Values);

      // The node is created, along with any missing ancestors per UpdateOrCreateNode, when it is
      // absent. A null FarmName is passed through as given.
      p_FileContent.UpdateOrCreateNode(m_FarmNameElementPath, p_Values.FarmName);

      s_Logger.TraceExiting("UpdateFileContent");
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly XmlElementPath m_FarmNameElementPath;
  }
}
