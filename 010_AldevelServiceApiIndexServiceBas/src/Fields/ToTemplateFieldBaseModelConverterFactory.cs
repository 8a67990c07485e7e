/*
 * Builds a converter bound to one search index and pairs it with the cached fields-handler utility
 * for that index. Each Create call returns a new converter. Its lazily built configuration and
 * mandatory sets therefore start empty and are computed again on that instance's first conversion.
 */
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal class ToTemplateFieldBaseModelConverterFactory : IToTemplateFieldBaseModelConverterFactory
  {
    private readonly IFieldsHandlerUtilityFactory m_FieldsHandlerUtilityFactory;

    public ToTemplateFieldBaseModelConverterFactory(IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
    {
      Precondition.NotNull(() => p_FieldsHandlerUtilityFactory);

      m_FieldsHandlerUtilityFactory = p_FieldsHandlerUtilityFactory;
    }

    public IToTemplateFieldBaseModelConverter Create(ISearchIndex p_SearchIndex, ISpecialFieldInformationProvider p_SpecialFieldInformationProvider)
    {
      return new ToTemplateFieldBaseModelConverter(p_SearchIndex, m_FieldsHandlerUtilityFactory.GetCachedFieldsHandlerUtility(p_SearchIndex), p_SpecialFieldInformationProvider);
    }
  }
}
