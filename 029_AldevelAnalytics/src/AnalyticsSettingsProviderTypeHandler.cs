/*
 * Tells the object factory which concrete IAnalyticsSettings class to build. It asks a Sitecore
 * features resolver whether xDB settings are supported, then has the base handler create the
 * matching type from its assembly-qualified name.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Http;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics
{
  public class AnalyticsSettingsProviderTypeHandler : BaseCreateInstanceTypeHandler<IAnalyticsSettings>
  {
    public AnalyticsSettingsProviderTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    public AnalyticsSettingsProviderTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IAnalyticsSettings CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      // With xDB support the SearchProvider assembly's settings class is created, otherwise the
      // AnalyticsSettings in this assembly; the factory's arguments pass through unchanged either
      // way.
      return p_SitecoreFeaturesResolver.SupportxDbSettings() ?
          CreateSpecificTypeInstance("Aldevel.SearchProvider.AnalyticsSettings, Aldevel.SearchProvider", p_Arguments) :
          CreateSpecificTypeInstance("Aldevel.Analytics.AnalyticsSettings, Aldevel.Analytics", p_Arguments);
    }
  }
}
