/*
 * Collapses duplicate field models into one per name and merges their index lists, and does the
 * same for templates, whose pooled field lists are then merged and sorted. Each GroupBy keeps the
 * first model of a group, overwrites its Indexes or Fields in place and returns it, so the input
 * objects are changed once the lazy result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Service.Api.IndexServiceBase.Fields;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
    ///<inheritdoc cref= "IFieldsBaseModelAggregator" />
    internal class FieldsBaseModelAggregator : IFieldsBaseModelAggregator
    {

        ///<inheritdoc cref= "GroupByIndexName" />
        public IEnumerable<TemplateFieldBaseModel> GroupByIndexName(IEnumerable<TemplateFieldBaseModel> p_TemplateFieldModel)
        {
            // Template fields are keyed by TranslatedName, and groups come out in order of first
            // appearance. Example: two models with TranslatedName "title" and Indexes [a, b] and
            // [b, c] yield the first model with Indexes [a, b, c].
            return p_TemplateFieldModel.GroupBy(model => model.TranslatedName, model => model)
              .Select(groups =>
              {
                  TemplateFieldBaseModel groupby = groups.First();
                  groupby.Indexes = groups.SelectMany(group => group.Indexes).Distinct().ToList();
                  return groupby;
              });
        }


        ///<inheritdoc cref= "GroupByIndexName" />
        public IEnumerable<ExternalFieldBaseModel> GroupByIndexName(IEnumerable<ExternalFieldBaseModel> p_ExternalFieldModels)
        {
            // External fields are keyed by Name rather than TranslatedName.
            return p_ExternalFieldModels.GroupBy(model => model.Name, model => model)
              .Select(groups =>
              {
                  ExternalFieldBaseModel groupby = groups.First();
                  groupby.Indexes = groups.SelectMany(group => group.Indexes).Distinct().ToList();
                  return groupby;
              });
        }

        ///<inheritdoc cref= "GroupByIndexName" />
        public IEnumerable<ComputedFieldBaseModel> GroupByIndexName(IEnumerable<ComputedFieldBaseModel> p_ComputedFieldModels)
        {
            return p_ComputedFieldModels.GroupBy(model => model.TranslatedName, model => model)
                .Select(groups =>
                {
                    ComputedFieldBaseModel groupby = groups.First();
                    groupby.Indexes = groups.SelectMany(group => group.Indexes).Distinct().ToList();
                    return groupby;
                });
        }

        ///<inheritdoc cref= "GroupByTemplateNameAndIndex" />
        public IEnumerable<TemplateWithFieldsBaseModel> GroupByTemplateNameAndIndex(IEnumerable<TemplateWithFieldsBaseModel> p_TemplateFieldModel)
        {
            return p_TemplateFieldModel.GroupBy(model => model.TemplateName, model => model)
              .Select(groups =>
              {
                  TemplateWithFieldsBaseModel groupby = groups.First();
                  // The fields of every same-named template are pooled and merged by
                  // TranslatedName through the overload above, then sorted by Name, so two entries
                  // with different TranslatedName but equal Name can both remain.
                  groupby.Fields = GroupByIndexName(groups.SelectMany(group => group.Fields))
                                                      .OrderBy<TemplateFieldBaseModel,string>(field => field.Name)
                                                      .ToList();
                  return groupby;
              });
        }
    }
}
