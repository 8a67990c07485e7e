/*
 * Creates content search configuration settings from a concrete type named by an
 * assembly-qualified string in the search provider assembly. The public constructor supplies the
 * default reflection factory.
 */
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ContentSearch
{
  public class ContentSearchConfigurationSettingsTypeHandler : BaseCreateInstanceTypeHandler<IContentSearchConfigurationSettings>
  {
    public ContentSearchConfigurationSettingsTypeHandler()
      :this(new AldevelReflectionFactory())
    {
    }

    internal ContentSearchConfigurationSettingsTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      :base(p_ReflectionFactory)
    {
    }

    public override IContentSearchConfigurationSettings CreateInstance(Compatibility.ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      // The Sitecore features resolver is not consulted, so the same type is chosen in every case.
      return CreateSpecificTypeInstance("Aldevel.SearchProvider.ContentSearchConfigurationSettings, Aldevel.SearchProvider", p_Arguments);
    }
  }
}
