// Stand-in for the host's Sitecore.Text.UrlString: a path with query parameters, written path?a=1&b=2.
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace Sitecore.Text
{
    public class UrlString
    {
        public UrlString()
        {
        }

        public UrlString(string url)
        {
            // A '#' fragment stays in the path or last value here; the host's UrlString keeps it
            // apart as Hash.
            var query = (url ?? "").IndexOf('?');
            Path = query < 0 ? url ?? "" : url.Substring(0, query);
            if (query >= 0)
            {
                Parameters.Add(HttpUtility.ParseQueryString(url.Substring(query + 1)));
            }
        }

        public string Path { get; set; } = "";

        public NameValueCollection Parameters { get; } = new NameValueCollection();

        public string this[string name]
        {
            get => Parameters[name];
            set => Parameters[name] = value;
        }

        public void Add(string name, string value) => Parameters[name] = value;

        public override string ToString()
        {
            var query = string.Join("&", Parameters.AllKeys.Where(key => key != null).Select(key => key + "=" + HttpUtility.UrlEncode(Parameters[key] ?? "")));
            return query.Length == 0 ? Path : Path + "?" + query;
        }
    }
}
