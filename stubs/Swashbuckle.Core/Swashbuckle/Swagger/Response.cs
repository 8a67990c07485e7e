// Stand-in for Swashbuckle's Swashbuckle.Swagger.Response: one response of an operation.
namespace Swashbuckle.Swagger
{
    public class Response
    {
        public string description;
        public Schema schema;
    }
}
