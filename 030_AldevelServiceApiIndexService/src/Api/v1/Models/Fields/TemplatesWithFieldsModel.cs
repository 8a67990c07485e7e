using System.Collections.Generic;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// One template with the fields it defines.
    /// </summary>
    public class TemplateWithFieldsModel
    {
        /// <summary>
        /// The name of the template.
        /// </summary>
        public string TemplateName { get; set; }


        /// <summary>
        /// The list of the fields in that template.
        /// </summary>
        public IList<TemplateFieldModel> Fields { get; set; }
    }

    /// <summary>
    /// Paginated list of templates, filled through PaginatedModelFactory.
    /// </summary>
    public class TemplatesWithFieldsModel : PaginatedModel<TemplateWithFieldsModel>
    {
    }
}
