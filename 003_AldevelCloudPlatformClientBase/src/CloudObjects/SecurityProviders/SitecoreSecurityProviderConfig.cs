using System.Collections.Generic;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// Security provider settings that add Sitecore-specific parameters under the parameters key.
  /// </summary>
  public class SitecoreSecurityProviderConfig : SecurityProviderConfig
  {
    #region Constants

    public const string PARAMETERS_PARAMETER_NAME = "parameters";
    #endregion

    #region Attributes

    /// <summary>
    /// The parameters of the Sitecore's security provider.
    /// </summary>
    public SitecoreSecurityProviderParameters Parameters
    {
      get { return GetProperty(PARAMETERS_PARAMETER_NAME, new SitecoreSecurityProviderParameters()); }
      set { SetProperty(PARAMETERS_PARAMETER_NAME, value); }
    }    
    #endregion

    #region Equality

    public override bool Equals(object p_Obj)
    {
      return Equals(p_Obj as SitecoreSecurityProviderConfig);
    }

    public bool Equals(SitecoreSecurityProviderConfig p_OtherSecurityProvider)
    {
      return p_OtherSecurityProvider != null &&
             base.Equals(p_OtherSecurityProvider) &&
             Parameters.Equals(p_OtherSecurityProvider.Parameters);
    }

    public override int GetHashCode()
    {
      // Null checks keep a null Name or Type from throwing. XOR hash values cancel when equal, so
      // two identical parts contribute 0.
      return (Name != null ? Name.GetHashCode() : 0) ^ 
             (Type != null ? Type.GetHashCode() : 0) ^  
             Parameters.GetHashCode();
    }
    #endregion


    #region Constructors

    /// <summary>
    /// The default constructor for a SitecoreSecurityProviderConfig.
    /// It initialize the NodeRequired to false.
    /// </summary>
    public SitecoreSecurityProviderConfig()
    {
      NodeRequired = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SitecoreSecurityProviderConfig"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="SitecoreSecurityProviderConfig"/>.</param>
    public SitecoreSecurityProviderConfig(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {
      // Runs after the base copy, so NodeRequired is false whatever value the dictionary held.
      NodeRequired = false;
    }

    #endregion        
  }
}
