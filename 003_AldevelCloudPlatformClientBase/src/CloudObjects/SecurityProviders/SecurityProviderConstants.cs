namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// Key values shared by the security provider objects.
  /// </summary>
  public class SecurityProviderConstants
  {
    /// <summary>
    /// The type of the Active Directory security provider.
    /// </summary>
    public const string ACTIVE_DIRECTORY_SECURITY_PROVIDER_TYPE = "ACTIVE_DIRECTORY";

    /// <summary>
    /// The name of the back-up user used when no other user is found in the context.
    /// </summary>
    public const string EMAIL_ANONYMOUS_IDENTITY_NAME = "anonymous";

    public const string EMAIL_SECURITY_PROVIDER_TYPE = "EMAIL";

    /// <summary>
    /// The type of Group in a Sitecore security provider. 
    /// </summary>
    public const string GROUP_ENTITY_TYPE = "GROUP";

    /// <summary>
    /// The type of User in a Sitecore security provider. 
    /// </summary>
    public const string USER_ENTITY_TYPE = "USER";

    /// <summary>
    /// Protected, so the class cannot be created from outside but can still be derived from.
    /// </summary>
    protected SecurityProviderConstants()
    {
    }
  }
}
