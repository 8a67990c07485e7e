// Stand-in for the host's Sitecore.Reflection.IFactory: a factory the host config can name to create an object by identifier.
namespace Sitecore.Reflection
{
    public interface IFactory
    {
        object GetObject(string identifier);
    }
}
