/*
 * Maps organization credentials and endpoints to child elements of
 * configuration/sitecore/aldevel/cloudPlatformConfiguration. Read fills ApiKey,
 * IndexingEndpointUrl, OrganizationId, PlatformEndpointUrl and SearchApiKey from trimmed element
 * text and leaves the analytics, API and push URLs null. Read does not pass the keys through the
 * encrypter, so it returns whatever text the elements hold. Update encrypts the two keys before
 * writing them. If Update writes any element, it also stamps the parent's type attribute and
 * raises one cloudConnectionChanged event through the event manager.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Events;
using Aldevel.Framework.Security;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  internal class OrganizationConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<OrganizationConfigurationValues>
  {
    private readonly IConfigurationValueEncrypter m_Encrypter;
    private readonly IEventManager m_EventManager;
    private readonly XmlElementPath m_ApiKeyElementPath;
    private readonly XmlElementPath m_CloudPlatformConfigurationElementPath;
    private readonly XmlElementPath m_IndexingEndpointUrlElementPath;
    private readonly XmlElementPath m_OrganizationIdElementPath;
    private readonly XmlElementPath m_PlatformEndpointUrlElementPath;
    private readonly XmlElementPath m_SearchApiKeyElementPath;

    /// <summary>
    /// The public constructor supplies the concrete encrypter and the event manager wrapper. The
    /// internal overload accepts substitutes and rejects null for either one.
    /// </summary>
    public OrganizationConfigurationValuesXmlHandler()
      : this(new ConfigurationValueEncrypter(), new EventManagerWrapper())
    {
    }

    internal OrganizationConfigurationValuesXmlHandler(IConfigurationValueEncrypter p_ConfigurationValueEncrypter, IEventManager p_EventManager)
    {
      Precondition.NotNull(p_ConfigurationValueEncrypter, () => p_ConfigurationValueEncrypter);
      Precondition.NotNull(p_EventManager, () => p_EventManager);

      m_Encrypter = p_ConfigurationValueEncrypter;
      m_EventManager = p_EventManager;

      // The parent path serves two purposes: it is the base for the five child paths, and it is
      // the element that receives the type attribute when anything is written.
      m_CloudPlatformConfigurationElementPath = new XmlElementPath { "configuration", "sitecore", "aldevel", "cloudPlatformConfiguration" };
      m_ApiKeyElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "apiKey" };
      m_IndexingEndpointUrlElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "indexingEndpointUri" };
      m_OrganizationIdElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "organizationId" };
      m_PlatformEndpointUrlElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "cloudPlatformUri" };
      m_SearchApiKeyElementPath = new XmlElementPath(m_CloudPlatformConfigurationElementPath) { "searchApiKey" };
    }

    public OrganizationConfigurationValues Read(XmlDocument p_Content)
    {
      var organizationConfigurationValues = new OrganizationConfigurationValues();

      if (p_Content != null)
      {
        organizationConfigurationValues.ApiKey = p_Content.GetNodeInnerText(m_ApiKeyElementPath).TrimValue();
        organizationConfigurationValues.IndexingEndpointUrl = p_Content.GetNodeInnerText(m_IndexingEndpointUrlElementPath).TrimValue();
        organizationConfigurationValues.OrganizationId = p_Content.GetNodeInnerText(m_OrganizationIdElementPath).TrimValue();
        organizationConfigurationValues.PlatformEndpointUrl = p_Content.GetNodeInnerText(m_PlatformEndpointUrlElementPath).TrimValue();
        organizationConfigurationValues.SearchApiKey = p_Content.GetNodeInnerText(m_SearchApiKeyElementPath).TrimValue();
      }

      return organizationConfigurationValues;
    }

    public void Update(XmlDocument p_Content, OrganizationConfigurationValues p_Values)
    {
      // Records whether at least one element was written. Only then are the type attribute and the
      // change event applied.
      bool hasValues = false;

      // ApiKey, OrganizationId and SearchApiKey are written whenever they are non-null, so an
      // empty string still overwrites the stored value (encrypted, for the keys). The two URLs are
      // skipped when they are empty or whitespace.
      if(p_Values.ApiKey != null)
      {
        p_Content.UpdateOrCreateNode(m_ApiKeyElementPath, m_Encrypter.Encrypt(p_Values.ApiKey));
        hasValues = true;
      }

      if(!string.IsNullOrWhiteSpace(p_Values.IndexingEndpointUrl))
      {
        p_Content.UpdateOrCreateNode(m_IndexingEndpointUrlElementPath, p_Values.IndexingEndpointUrl);
        hasValues = true;
      }
   
      if(p_Values.OrganizationId != null)
      {
        p_Content.UpdateOrCreateNode(m_OrganizationIdElementPath, p_Values.OrganizationId);
        hasValues = true;
      }
      
      if (!string.IsNullOrWhiteSpace(p_Values.PlatformEndpointUrl))
      {
        p_Content.UpdateOrCreateNode(m_PlatformEndpointUrlElementPath, p_Values.PlatformEndpointUrl);
        hasValues = true;
      }

      if (p_Values.SearchApiKey != null)
      {
        p_Content.UpdateOrCreateNode(m_SearchApiKeyElementPath, m_Encrypter.Encrypt(p_Values.SearchApiKey));
        hasValues = true;
      }

      // For example, the values from OrganizationConfigurationValues.CreateEmpty have empty
      // strings rather than nulls. Update writes an encrypted empty ApiKey, an empty
      // OrganizationId and an encrypted empty SearchApiKey, and skips both URLs. hasValues ends up
      // true, so the event is raised. A values object whose fields are all null leaves the
      // document untouched and raises nothing.
      if (hasValues)
      {
        p_Content.SetNodeAttribute(m_CloudPlatformConfigurationElementPath, "type", "Aldevel.Framework.Configuration.CloudPlatformConfiguration, Aldevel.Framework");
        // The event is raised after all element updates and the attribute change, and only once
        // per Update call.
        m_EventManager.RaiseEvent("aldevel:config:cloudConnectionChanged");
      }
    }
  }
}
