/*
 * Suppresses a property value when the recommendations feature is part of the license
 * configuration but not enabled. Modify first asks the license manager whether the feature is
 * configured and then whether it is enabled. It returns null only when the feature is configured
 * yet disabled; otherwise the value passes through unchanged.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Components.Dependencies;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  public class DisableIfRecommendationsNotInLicenseModifier : ISitecorePropertyModifier
  {
    private readonly ILicenseManager m_LicenseManager;

    public DisableIfRecommendationsNotInLicenseModifier() : this(StaticComponentsServiceFetcher.GetService<ILicenseManager>())
    {
    }

    internal DisableIfRecommendationsNotInLicenseModifier(ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      m_LicenseManager = p_LicenseManager;
    }

    /// <summary>
    /// If the feature is configured AND disabled, return null; otherwise return the p_Property value.
    /// </summary>
    /// <param name="p_Property"></param>
    /// <returns></returns>
    public object Modify(object p_Property)
    {
      // An unconfigured feature passes the value through even when it is not enabled, and
      // short-circuiting skips the enabled check in that case.
      if (IsFeatureConfigured() && IsFeatureDisabled())
      {
        return null;
      }
      else
      {
        return p_Property;
      }
    }

    private bool IsFeatureConfigured()
    {
      return m_LicenseManager.IsFeatureConfigured(LicenseFeature.Recommendations);
    }

    private bool IsFeatureDisabled()
    {
      return !m_LicenseManager.IsFeatureEnabled(LicenseFeature.Recommendations);
    }
  }
}
