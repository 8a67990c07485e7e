using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Components.Dependencies;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  /// <summary>
  ///   Property modifier setting a property value to null if the license does not support external content.
  /// </summary>
  public class DisableIfExternalContentNotInLicenseModifier : ISitecorePropertyModifier
  {
    private readonly ILicenseManager m_LicenseManager;

    /// <summary>
    /// Takes the licence manager from the static service fetcher so this modifier can be built with
    /// no arguments.
    /// </summary>
    public DisableIfExternalContentNotInLicenseModifier()
      : this(StaticComponentsServiceFetcher.GetService<ILicenseManager>())
    {
    }

    internal DisableIfExternalContentNotInLicenseModifier(ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      m_LicenseManager = p_LicenseManager;
    }

    /// <seealso cref="ISitecorePropertyModifier.Modify" />
    public object Modify(object p_Property)
    {
      // The licence is checked on every call, so a licence change affects the next read.
      if (!m_LicenseManager.IsFeatureEnabled(LicenseFeature.ExternalContentSupport))
      {
        // Null means the value is never set and the model keeps its default.
        return null;
      }

      return p_Property;
    }
  }
}
