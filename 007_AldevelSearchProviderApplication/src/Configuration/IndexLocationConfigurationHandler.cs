/*
 * Reads and patches an XML configuration file that tells the search provider where its index is.
 * Reading returns the index communication factory reference, and an empty values object when the
 * document is null. Updating always writes that reference. For non-cloud setups it also removes a
 * user-identity pipeline processor and turns off user expansion. The element paths are built once
 * in the constructor and shared by both directions, so a path change affects reading and writing
 * alike.
 */
using System;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that handles reading and patching the Aldevel.SearchProvider.Index.Location.config file that specifies where the index is located.
  /// </summary>
  public class IndexLocationConfigurationHandler : ConfigurationFileHandler<IndexLocationConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly XmlElementPath m_IndexCommunicationFactoryElementPath;

    private readonly XmlElementPath m_AddAnonymousEmailUserIdentityElementPath;
    private readonly XmlElementPath m_ExpandUsersElementPath;

    public IndexLocationConfigurationHandler(string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      : base(p_ConfigurationFilePath, p_SitecoreFeaturesResolver)
    {
      // The factory path and the expandUsers path both start under
      // configuration/sitecore/aldevel/defaultIndexConfiguration.
      var baseElement = new XmlElementPath();
      {
        baseElement.Add("configuration");
        baseElement.Add("sitecore");
        baseElement.Add("aldevel");
        baseElement.Add("defaultIndexConfiguration");
      }

      m_IndexCommunicationFactoryElementPath = new XmlElementPath(baseElement);
      m_IndexCommunicationFactoryElementPath.Add("indexCommunicationFactory");

      // This path is not based on baseElement: the processor lives under the Sitecore pipelines
      // section, not the index configuration.
      m_AddAnonymousEmailUserIdentityElementPath = new XmlElementPath();
      {
        m_AddAnonymousEmailUserIdentityElementPath.Add("configuration");
        m_AddAnonymousEmailUserIdentityElementPath.Add("sitecore");
        m_AddAnonymousEmailUserIdentityElementPath.Add("pipelines");
        m_AddAnonymousEmailUserIdentityElementPath.Add("getSearchUserIdentities");
        m_AddAnonymousEmailUserIdentityElementPath.Add("processor");
      }

      m_ExpandUsersElementPath = new XmlElementPath(baseElement);
      m_ExpandUsersElementPath.Add("expandUsers");
    }

    protected override IndexLocationConfigurationValues ReadFileContent(XmlDocument p_FileContent)
    {
      s_Logger.TraceEntering("ReadFileContent");
      var indexLocationConfigurationValues = new IndexLocationConfigurationValues();

      // With a null document, or no factory element, the reference on the returned values stays at
      // its default.
      if (p_FileContent != null)
      {
        var indexCommunicationFactoryElement = p_FileContent.FindNode(m_IndexCommunicationFactoryElementPath);
        if (indexCommunicationFactoryElement != null)
        {
          // UpdateFileContent writes the reference as a patch:attribute child, not as a ref attribute.
          var refPatchAttributeElement = indexCommunicationFactoryElement.FindChildNode("patch:attribute", "ref");
          indexLocationConfigurationValues.IndexCommunicationFactoryReferencedNode = AldevelIndexConfigurationUtilities.TrimValue(refPatchAttributeElement != null ? refPatchAttributeElement.InnerText : indexCommunicationFactoryElement.GetAttributeValue("ref"));
        }
      }

      s_Logger.TraceExiting("ReadFileContent");
      return indexLocationConfigurationValues;
    }

    protected override void UpdateFileContent(XmlDocument p_FileContent, IndexLocationConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("UpdateFileContent");

      // Unlike ReadFileContent, a null document or null values object is rejected here instead of
      // tolerated.
      Precondition.NotNull(p_FileContent, () => p_FileContent);
      Precondition.NotNull(p_Values, () => p_Values);

      // FindOrCreateNode builds any missing elements along the path first, so the reference is
      // written even into a file that lacks them.
      p_FileContent.FindOrCreateNode(m_IndexCommunicationFactoryElementPath).PatchAttribute("ref", p_Values.IndexCommunicationFactoryReferencedNode);

      // Cloud setups keep the identity processor and the expandUsers setting untouched.
      if (!p_Values.IsCloud)
      {
        // removing extra index user
        p_FileContent.PatchDeleteByName(m_AddAnonymousEmailUserIdentityElementPath, "AddAnonymousEmailUserIdentity");

        // false.ToString() writes the text "False", with a capital F.
        p_FileContent.FindOrCreateNode(m_ExpandUsersElementPath).InnerText = false.ToString();
      }

      s_Logger.TraceExiting("UpdateFileContent");
    }
  }
}
