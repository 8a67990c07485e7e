using System;
using System.Reflection;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Applications.Features
{
  /// <summary>
  /// Represents a validator for verifying whether the Search Provider is enabled.
  /// </summary>
  public class SearchProviderEnabledValidator : IInstalledFeatureValidator
  {
    /// <summary>Gets the name of the feature installed.</summary>
    public string FeatureName
    {
      get
      {
        return "Search Provider";
      }
    }

    /// <summary>Initializes a new instance of the <see cref="SearchProviderEnabledValidator"/> class.</summary>
    public SearchProviderEnabledValidator() : this(new SitecoreFactoryWrapper())
    { }

    /// <summary>Initializes a new instance of the <see cref="SearchProviderEnabledValidator"/> class.</summary>
    public SearchProviderEnabledValidator(ISitecoreFactory p_Factory)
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
        // Only the node at this single path is inspected. If it resolves to an object that is not
        // a AldevelIndexConfiguration, the result is false.
        var index = m_Factory.CreateObject("contentSearch/configuration/indexes/index");
        if (index != null)
        {
          // A null index leaves the result false.
          isFeatureInstalled = index is AldevelIndexConfiguration;
        }
      }
      catch (Exception e)
      {
        s_Logger.Debug("An error occured while validating whether the Search Provider is enabled. Considering Search Provider as disabled.", e);
      }

      s_Logger.TraceExiting("IsFeatureInstalled");
      return isFeatureInstalled;
    }

    private readonly ISitecoreFactory m_Factory;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
  }
}
