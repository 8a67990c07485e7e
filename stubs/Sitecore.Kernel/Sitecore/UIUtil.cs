// Stand-in for the host's Sitecore.UIUtil: the shell's URL helper; the stand-in shell takes URLs as they are.
namespace Sitecore
{
    public static class UIUtil
    {
        public static string GetUri(string uri)
        {
            return uri;
        }

        public static string GetUri(string uri, Text.UrlString parameters)
        {
            var url = new Text.UrlString(uri);
            foreach (string key in parameters.Parameters)
            {
                url.Add(key, parameters[key]);
            }
            return url.ToString();
        }
    }
}
