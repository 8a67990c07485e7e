/*
 * Removes from the generated Swagger document every path whose action carries
 * ExcludeFromSwaggerAttribute. Swashbuckle calls Apply once the document is built, and the filter
 * matches API descriptions to document paths by their route template.
 */
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;
using Aldevel.Framework.Collections;
using Swashbuckle.Swagger;
using System.Linq;
using System.Web.Http.Description;

namespace Aldevel.Service.Api.Framework.Swagger.DocumentFilters
{
    public class ExcludeMethodsFilter : IDocumentFilter
    {
        #region IDocumentFilter

        public void Apply(SwaggerDocument p_SwaggerDoc, SchemaRegistry p_SchemaRegistry, IApiExplorer p_ApiExplorer)
        {
            Precondition.NotNull(p_SwaggerDoc, () => p_SwaggerDoc);
            Precondition.NotNull(p_SchemaRegistry, () => p_SchemaRegistry);
            Precondition.NotNull(p_ApiExplorer, () => p_ApiExplorer);

            // A template such as "api/orders/" becomes the key "/api/orders". A key that is not in
            // paths is left alone, since Dictionary.Remove just returns false.
            p_ApiExplorer.ApiDescriptions
            .Where(description => description.ActionDescriptor.GetCustomAttributes<ExcludeFromSwaggerAttribute>().Any())
            .Select(description => "/" + description.Route.RouteTemplate.TrimEnd('/'))
            .ForEach(route => p_SwaggerDoc.paths.Remove(route));
        }
        #endregion

    }
}
