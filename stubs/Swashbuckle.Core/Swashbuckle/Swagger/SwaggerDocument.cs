// Stand-in for Swashbuckle's Swashbuckle.Swagger.SwaggerDocument: a Swagger 2.0 document, serialized as it stands.
using System.Collections.Generic;

namespace Swashbuckle.Swagger
{
    public class SwaggerDocument
    {
        public readonly string swagger = "2.0";
        public Info info;
        public string host;
        public string basePath;
        public IList<string> schemes;
        public IDictionary<string, PathItem> paths;
        public IDictionary<string, Schema> definitions;
    }
}
