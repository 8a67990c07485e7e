// Stand-in for the host's Sitecore.ContentSearch.SearchTypes.ObjectIndexerKey: a field name used as the key of a result's object indexer.
namespace Sitecore.ContentSearch.SearchTypes
{
  public class ObjectIndexerKey
  {
    public ObjectIndexerKey(string key)
    {
      Key = key;
    }

    public string Key { get; private set; }

    public static implicit operator ObjectIndexerKey(string key)
    {
      return new ObjectIndexerKey(key);
    }

    public override string ToString()
    {
      return Key;
    }
  }
}
