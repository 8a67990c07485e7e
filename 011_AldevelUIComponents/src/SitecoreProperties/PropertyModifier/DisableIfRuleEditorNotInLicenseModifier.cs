/*
 * Replaces a rules property with an empty rule sequence whenever the license manager reports that
 * personalization is not enabled; otherwise the value is returned unchanged.
 */
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.Rules;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  /// <summary>
  /// Returns an empty enumerable when personnalization is not in the license
  /// </summary>
  public class DisableIfRuleEditorNotInLicenseModifier : ISitecorePropertyModifier
  {
    private readonly ILicenseManager m_LicenseManager;

    public DisableIfRuleEditorNotInLicenseModifier() : this(StaticServiceRegistrer.GetService<ILicenseManager>())
    {
    }

    internal DisableIfRuleEditorNotInLicenseModifier(ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      m_LicenseManager = p_LicenseManager;
    }

    public object Modify(object p_Property)
    {
      if (!m_LicenseManager.IsFeatureEnabled(LicenseFeature.Personalization))
      {
        // An empty sequence, not null, matches what RulePropertyConverter yields for a blank
        // value, so consumers can enumerate either result.
        return Enumerable.Empty<AldevelRule<Sitecore.Rules.RuleContext>>();
      }

      return p_Property;
    }
  }
}
