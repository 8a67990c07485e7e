// Stand-in for Swashbuckle's Swashbuckle.Swagger.PathItem: the operations of one path, by HTTP verb.
namespace Swashbuckle.Swagger
{
    public class PathItem
    {
        public Operation get;
        public Operation put;
        public Operation post;
        public Operation delete;
        public Operation patch;
    }
}
