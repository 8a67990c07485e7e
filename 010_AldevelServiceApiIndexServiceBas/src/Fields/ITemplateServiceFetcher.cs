/*
 * Supplies the templates of a named index, each with its fields, as template-with-fields base
 * models.
 */
using System.Collections.Generic;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal interface ITemplateServiceFetcher
  {
    /// <summary>
    /// Gets all the templates
    /// </summary>
    IEnumerable<TemplateWithFieldsBaseModel> GetTemplatesWithFieldsForIndex(string p_IndexName);
  }
}
