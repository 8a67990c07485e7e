using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Applications.Features
{
  /// <summary>Represents a validator for verifying whether the feature REST endpoint is configured.</summary>
  public class RestEndpointInstalledValidator : IInstalledFeatureValidator
  {
    /// <summary>Gets the name of the feature installed.</summary>
    public string FeatureName
    {
      get
      {
        return "REST endpoint";
      }
    }

    /// <summary>Initializes a new instance of the <see cref="RestEndpointInstalledValidator"/> class.</summary>
    public RestEndpointInstalledValidator() : this(new SitecoreFactoryWrapper())
    { }

    /// <summary>Initializes a new instance of the <see cref="RestEndpointInstalledValidator"/> class.</summary>
    /// <param name="p_Factory">A Sitecore factory.</param>
    public RestEndpointInstalledValidator(ISitecoreFactory p_Factory)
    {
      Aldevel.Framework.CNL.Precondition.NotNull(p_Factory, () => p_Factory);

      m_Factory = p_Factory;
    }

    /// <summary>Validates whether the feature targeted by the validator is installed.</summary>
    /// <returns>True if the feature is installed; false otherwise.</returns>
    public bool IsFeatureInstalled()
    {
      s_Logger.TraceEntering("IsFeatureInstalled");

      var isFeatureInstalled = false;

      try
      {
        // Every path must resolve to a node. All stops at the first missing one, and an empty path
        // list would yield true.
        isFeatureInstalled = m_ElementPathsToValidate.All(elementPath => m_Factory.GetConfigNode(elementPath) != null);
      }
      catch (Exception e)
      {
        // A factory exception counts as not configured rather than failing the caller.
        s_Logger.Debug("An error occured while trying to validate whether the REST endpoint is configured. Considering the REST endpoint as not configured.", e);
      }

      s_Logger.TraceExiting("IsFeatureInstalled");
      return isFeatureInstalled;
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly ISitecoreFactory m_Factory;
    private readonly IEnumerable<string> m_ElementPathsToValidate = new[]
    {
      "/sitecore/aldevel/restEndpointConfiguration/searchApiUri", 
      "/sitecore/aldevel/restEndpointConfiguration/restEndpointPath"
    };
  }
}
