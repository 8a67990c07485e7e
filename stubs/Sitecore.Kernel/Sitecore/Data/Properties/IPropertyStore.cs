// Stand-in for the host's Sitecore.Data.Properties.IPropertyStore: the newer hosts' store of named database properties.
namespace Sitecore.Data.Properties
{
    public interface IPropertyStore
    {
        int GetIntValue(string name, int defaultValue);

        string GetStringValue(string name);

        void SetIntValue(string name, int value);

        void SetStringValue(string name, string value);
    }
}
