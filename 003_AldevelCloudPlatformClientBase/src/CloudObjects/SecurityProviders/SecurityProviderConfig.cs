using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// Security provider settings as read from and written to the cloud service.
  /// </summary>
  public class SecurityProviderConfig : AbstractCloudObject
  {
    #region Constants

    public const string CASCADING_SECURITY_PROVIDERS_PARAMETER_NAME = "cascadingSecurityProviders";
    public const string NAME_PARAMETER_NAME = "name";
    public const string NODE_REQUIRED_PARAMETER_NAME = "nodeRequired";
    public const string REFERENCED_BY_PARAMETER_NAME = "referencedBy";
    public const string SECURITY_PROVIDERS_PARAMETER_NAME = "securityProviders";
    public const string STATISTICS_PARAMETER_NAME = "statistics";
    public const string TYPE_PARAMETER_NAME = "type";

    #endregion

    #region Attributes

    /// <summary>
    /// The name of the security provider.
    /// </summary>
    public string Name
    {
      get { return GetProperty(NAME_PARAMETER_NAME, ""); }
      set { SetProperty(NAME_PARAMETER_NAME, value); }
    }
    /// <summary>
    /// Whether the node representing the security provider should always be displayed.
    /// </summary>
    public bool NodeRequired
    {
      get { return GetProperty(NODE_REQUIRED_PARAMETER_NAME, false); }
      set { SetProperty(NODE_REQUIRED_PARAMETER_NAME, value); }
    }
    /// <summary>
    /// A list of security providers that are referencing this security provider.
    /// </summary>
    public IEnumerable<SecurityProviderReferenceConfig> ReferencedBy
    {
      // The cast makes the default's type match IEnumerable, so the generic type argument is
      // inferred as the property type.
      get { return GetProperty(REFERENCED_BY_PARAMETER_NAME, (IEnumerable<SecurityProviderReferenceConfig>)new List<SecurityProviderReferenceConfig>()); }
      set { SetProperty(REFERENCED_BY_PARAMETER_NAME, value); }
    }
    /// <summary>
    /// A list of sub-security providers that are referenced by this security provider.
    /// </summary>
    public CascadingSecurityProviders SecurityProviders
    {
      get
      {
        // Reads cascadingSecurityProviders when that key exists and falls back to
        // securityProviders otherwise.
        return PropertyExists(CASCADING_SECURITY_PROVIDERS_PARAMETER_NAME)
          ? GetProperty(CASCADING_SECURITY_PROVIDERS_PARAMETER_NAME,
              new CascadingSecurityProviders())
          : GetProperty(SECURITY_PROVIDERS_PARAMETER_NAME,
              new CascadingSecurityProviders());
      }
      set
      {
        // Writes to whichever key is already present. For example, an object loaded with
        // cascadingSecurityProviders keeps that key, and one without it gets securityProviders.
        // This setter never adds a second key.
        string propertyName = PropertyExists(CASCADING_SECURITY_PROVIDERS_PARAMETER_NAME)
                                ? CASCADING_SECURITY_PROVIDERS_PARAMETER_NAME
                                : SECURITY_PROVIDERS_PARAMETER_NAME;
        SetProperty(propertyName, value);
      }
    }
    /// <summary>
    /// The statistics for the security provider.
    /// </summary>
    public SecurityProviderStatistics Statistics
    {
      get { return GetProperty(STATISTICS_PARAMETER_NAME, new SecurityProviderStatistics()); }
      set { SetProperty(STATISTICS_PARAMETER_NAME, value); }
    }
    /// <summary>
    /// The type of the security provider.
    /// </summary>
    public string Type
    {
      get { return GetProperty(TYPE_PARAMETER_NAME, ""); }
      set { SetProperty(TYPE_PARAMETER_NAME, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a SecurityProviderConfig.
    /// It initialize NodeRequired to false.
    /// </summary>
    public SecurityProviderConfig()
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderConfig"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="SecurityProviderConfig"/>.</param>
    public SecurityProviderConfig(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {}

    #endregion

    #region Equality

    public override bool Equals(object p_Obj)
    {
      return Equals(p_Obj as SecurityProviderConfig);
    }

    /// <summary>
    /// Equality looks only at Name, Type and SecurityProviders. NodeRequired, ReferencedBy and
    /// Statistics are ignored.
    /// </summary>
    public bool Equals(SecurityProviderConfig p_OtherSecurityProvider)
    {
      return p_OtherSecurityProvider != null && AreSimpleAttributesTheSame(p_OtherSecurityProvider) &&
             AreNestedAttributesTheSame(p_OtherSecurityProvider);
    }

    /// <summary>
    /// Checks whether tne simple attributes of this <see cref="Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders.SecurityProviderConfig"/> are the same
    /// another one.
    /// </summary>
    /// <param name="p_OtherSecurityProvider">Another <see cref="Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders.SecurityProviderConfig"/>.</param>
    /// <returns>
    /// True, if the attributes are the same. False otherwise.
    /// </returns>
    private bool AreSimpleAttributesTheSame(SecurityProviderConfig p_OtherSecurityProvider)
    {
      // This is an ordinal, case-sensitive comparison, so "Ldap" and "LDAP" are different names.
      return Name.Equals(p_OtherSecurityProvider.Name) && Type.Equals(p_OtherSecurityProvider.Type);
    }

    /// <summary>
    /// Checks whether the nested attributes of this <see cref="Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders.SecurityProviderConfig"/> are the same
    /// as another one.
    /// </summary>
    /// <param name="p_OtherSecurityProvider">Another <see cref="Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders.SecurityProviderConfig"/>.</param>
    /// <returns>
    /// True, if the attributes are the same. False otherwise.
    /// </returns>
    private bool AreNestedAttributesTheSame(SecurityProviderConfig p_OtherSecurityProvider)
    {
      return SecurityProviders.Equals(p_OtherSecurityProvider.SecurityProviders);
    }

    public override int GetHashCode()
    {
      // Hashes the same three fields that Equals compares, so equal configs get equal hashes.
      return Name.GetHashCode() ^ Type.GetHashCode() ^ SecurityProviders.GetHashCode();
    }

    #endregion       
  }
}
