/*
 * Reads and writes the index permissions flag, which is stored as the text of
 * configuration/sitecore/aldevel/defaultIndexConfiguration/securityConfiguration/indexPermissions.
 * The path is built once in the constructor and reused by both methods. Read leaves
 * IndexPermissions null when the document is null or the text does not parse as a boolean. Update
 * writes only when a flag is given.
 */
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  internal class DocumentOptionsConfigurationValuesSecurityXmlHandler : IConfigurationValuesXmlHandler<DocumentOptionsConfigurationValues>
  {
    private readonly XmlElementPath m_IsSecurityPermissionEnabled;

    internal DocumentOptionsConfigurationValuesSecurityXmlHandler()
    {
      var defaultIndexConfigurationPath = new XmlElementPath();
      defaultIndexConfigurationPath.Add("configuration");
      defaultIndexConfigurationPath.Add("sitecore");
      defaultIndexConfigurationPath.Add("aldevel");
      defaultIndexConfigurationPath.Add("defaultIndexConfiguration");

      // Each deeper path is copied from the previous one before a segment is added, which keeps
      // the intermediate paths unchanged.
      var defaultIndexConfigurationPathWithSecurityConfiguration = new XmlElementPath(defaultIndexConfigurationPath);
      defaultIndexConfigurationPathWithSecurityConfiguration.Add("securityConfiguration");

      var defaultIndexConfigurationPathWithSecurityPermission = new XmlElementPath(defaultIndexConfigurationPathWithSecurityConfiguration);
      defaultIndexConfigurationPathWithSecurityPermission.Add("indexPermissions");

      m_IsSecurityPermissionEnabled = defaultIndexConfigurationPathWithSecurityPermission;
    }

    public DocumentOptionsConfigurationValues Read(XmlDocument p_Content)
    {
      var result = new DocumentOptionsConfigurationValues();
      bool booleanResult;

      // bool.TryParse ignores case, so "true" and "False" both parse, while text such as "yes"
      // leaves the flag null.
      if (p_Content != null && bool.TryParse(p_Content.GetNodeInnerText(m_IsSecurityPermissionEnabled).TrimValue(), out booleanResult))
      {
        result.IndexPermissions = booleanResult;
      }
      return result;
    }

    public void Update(XmlDocument p_Content, DocumentOptionsConfigurationValues p_Values)
    {
      Precondition.NotNull(p_Content, () => () => p_Content);
      Precondition.NotNull(p_Values, () => () => p_Values);

      if (p_Values.IndexPermissions != null)
      {
        // The nullable bool formats as "True" or "False", and the TryParse in Read accepts both.
        p_Content.UpdateOrCreateNode(m_IsSecurityPermissionEnabled, p_Values.IndexPermissions.ToString());
      }
    }
  }
}
