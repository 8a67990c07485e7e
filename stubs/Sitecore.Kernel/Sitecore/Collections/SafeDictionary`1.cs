// Stand-in for the host's one-argument Sitecore.Collections.SafeDictionary: a safe dictionary keyed by strings.
namespace Sitecore.Collections
{
    public class SafeDictionary<TValue> : SafeDictionary<string, TValue>
    {
    }
}
