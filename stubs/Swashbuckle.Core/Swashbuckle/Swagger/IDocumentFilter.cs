// Stand-in for Swashbuckle's Swashbuckle.Swagger.IDocumentFilter: changes the whole document once it is built.
using System.Web.Http.Description;

namespace Swashbuckle.Swagger
{
    public interface IDocumentFilter
    {
        void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer);
    }
}
