/*
 * Converts field information into template field base models. The factory builds a converter bound
 * to one search index and one special field information provider.
 */
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal interface IToTemplateFieldBaseModelConverter
  {
    TemplateFieldBaseModel ConvertFieldInformation(FieldInformation p_Field);
  }

  internal interface IToTemplateFieldBaseModelConverterFactory
  {
    IToTemplateFieldBaseModelConverter Create(ISearchIndex p_SearchIndex, ISpecialFieldInformationProvider p_SpecialFieldInformationProvider);
  }
}
