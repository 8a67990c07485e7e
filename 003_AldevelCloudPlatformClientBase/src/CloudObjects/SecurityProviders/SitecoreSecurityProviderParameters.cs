/*
 * Groups three SecurityProviderParameter values for a Sitecore security provider in the inherited
 * property store and defines value equality over them, which SitecoreSecurityProviderConfig.Equals
 * uses to compare its Parameters. Both equality and hashing go through SecurityProviderParameter,
 * which compares Value strings.
 */
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// The parameters used by a Sitecore Security Provider.
  /// </summary>
  public class SitecoreSecurityProviderParameters : AbstractCloudObject
  {
    #region Constants

    /// <summary>
    /// The keys are PascalCase and are the entry names read and written by the properties below.
    /// </summary>
    public const string TARGET_SITE_PARAMETER_NAME = "TargetSite";
    public const string SERVER_URL_PARAMETER_NAME = "ServerUrl";
    public const string EXPAND_USERS_PARAMETER_NAME = "ExpandUsers";

    #endregion

    #region Attributes

    public SecurityProviderParameter TargetSite
    {
      // A new SecurityProviderParameter is built on every read to serve as the fallback passed to
      // GetProperty.
      get { return GetProperty(TARGET_SITE_PARAMETER_NAME, new SecurityProviderParameter()); }
      set { SetProperty(TARGET_SITE_PARAMETER_NAME,value); }
    }
    public SecurityProviderParameter ServerUrl
    {
      get { return GetProperty(SERVER_URL_PARAMETER_NAME, new SecurityProviderParameter()); }
      set { SetProperty(SERVER_URL_PARAMETER_NAME, value); }
    }
    public SecurityProviderParameter ExpandUsers
    {
      get { return GetProperty(EXPAND_USERS_PARAMETER_NAME, new SecurityProviderParameter()); }
      set { SetProperty(EXPAND_USERS_PARAMETER_NAME, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a SitecoreSecurityProviderParameters.
    /// </summary>
    public SitecoreSecurityProviderParameters()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SitecoreSecurityProviderParameters"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="SitecoreSecurityProviderParameters"/>.</param>
    public SitecoreSecurityProviderParameters(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {
    }

    #endregion       

    #region Equality

    /// <summary>
    /// The as cast turns any object that is not a SitecoreSecurityProviderParameters into null, and
    /// the typed overload returns false for null.
    /// </summary>
    public override bool Equals(object p_Obj)
    {
      return Equals(p_Obj as SitecoreSecurityProviderParameters);
    }

    public bool Equals(SitecoreSecurityProviderParameters p_OtherParameters)
    {
      // All three parameters must match. The && chain stops at the first mismatch, and each
      // comparison does an ordinal string comparison of Value.
      return p_OtherParameters != null &&
             TargetSite.Equals(p_OtherParameters.TargetSite) && 
             ServerUrl.Equals(p_OtherParameters.ServerUrl) && 
             ExpandUsers.Equals(p_OtherParameters.ExpandUsers);
    }

    public override int GetHashCode()
    {
      // The XOR of the three Value hashes keeps equal objects hashing alike. It is order-blind, so
      // TargetSite "a" with ServerUrl "b" hashes the same as the reverse.
      return TargetSite.GetHashCode() ^ 
             ServerUrl.GetHashCode() ^ 
             ExpandUsers.GetHashCode();
    }

    #endregion


  }
}
