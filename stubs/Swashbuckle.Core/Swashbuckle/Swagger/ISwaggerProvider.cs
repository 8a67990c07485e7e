// Stand-in for Swashbuckle's Swashbuckle.Swagger.ISwaggerProvider: builds the Swagger document of one API version.
namespace Swashbuckle.Swagger
{
    public interface ISwaggerProvider
    {
        SwaggerDocument GetSwagger(string rootUrl, string apiVersion);
    }
}
