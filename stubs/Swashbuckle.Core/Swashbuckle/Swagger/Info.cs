// Stand-in for Swashbuckle's Swashbuckle.Swagger.Info: version and title of a document.
namespace Swashbuckle.Swagger
{
    public class Info
    {
        public string version;
        public string title;
    }
}
