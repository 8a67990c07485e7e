// Stand-in for Swashbuckle's Swashbuckle.Swagger.Parameter: one parameter of an operation (query, path, header or body).
namespace Swashbuckle.Swagger
{
    public class Parameter
    {
        public string name;
        public string @in;
        public bool? required;
        public string type;
        public Schema schema;
    }
}
