/*
 * Fetches field data for the API: the instance-wide fields limit summary, and the template,
 * external and computed fields of a named index, each narrowed by a filter string.
 */
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal interface IFieldServiceFetcher
  {
    FieldsLimitSummaryBaseModel GetFieldsLimitSummary();
    TemplateFieldsBaseModel GetTemplateFields(string p_IndexName, string p_Filter);
    TemplatesWithFieldsBaseModel GetTemplatesWithFields(string p_IndexName, string p_Filter, bool p_IncludedFieldsOnly);
    ExternalFieldsBaseModel GetExternalFields(string p_IndexName, string p_Filter);
    ComputedFieldsBaseModel GetComputedFields(string p_IndexName, string p_Filter);
  }
}
