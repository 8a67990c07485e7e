using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  /// <summary>
  /// Interface for the fields base model aggregator provided by an RO.
  /// </summary>
  internal interface IFieldsBaseModelAggregator
  {
    /// <summary>
    /// Groups Template fields by index name. 
    /// </summary>
    /// <param name="p_TemplateFieldModel">The <see cref="TemplateFieldBaseModel"/>s to group</param>
    /// <returns>All the <see cref="TemplateFieldBaseModel"/>s grouped by their index name.</returns>
    IEnumerable<TemplateFieldBaseModel> GroupByIndexName(IEnumerable<TemplateFieldBaseModel> p_TemplateFieldModel);
    /// <summary>
    /// Groups External fields by index name.
    /// </summary>
    /// <param name="p_ExternalFieldModels">The <see cref="ExternalFieldBaseModel"/>s to group</param>
    /// <returns>All the <see cref="ExternalFieldBaseModel"/>s grouped by their index name</returns>
    IEnumerable<ExternalFieldBaseModel> GroupByIndexName(IEnumerable<ExternalFieldBaseModel> p_ExternalFieldModels);
    /// <summary>
    /// Groups Computed Field by index. 
    /// </summary>
    IEnumerable<ComputedFieldBaseModel> GroupByIndexName(IEnumerable<ComputedFieldBaseModel> p_ComputedFieldModels);
    /// <summary>
    /// Groups <see cref="TemplateWithFieldsBaseModel"/> by template name and index
    /// </summary>
    IEnumerable<TemplateWithFieldsBaseModel> GroupByTemplateNameAndIndex(IEnumerable<TemplateWithFieldsBaseModel> p_TemplateFieldModel);
  }
}
