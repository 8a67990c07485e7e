// Stand-in for the host's Sitecore.Web.WebUtil: URL, query string, form and session helpers over the current HTTP request.
using System.Collections.Specialized;
using System.Web;
using System;
using System.Collections;
using System.Linq;
using System.Net;
using Sitecore.Collections;

namespace Sitecore.Web
{
    public static class WebUtil
    {
        // Parses "a=1&b=2" (URL-encoded) into a collection.
        public static NameValueCollection ParseUrlParameters(string parameters)
        {
            return HttpUtility.ParseQueryString(parameters ?? "");
        }

        public static string BuildQueryString(SafeDictionary<string> parameters, bool xhtml)
        {
            return string.Join(xhtml ? "&amp;" : "&", parameters.Select(pair => pair.Key + "=" + pair.Value));
        }

        /// <summary>The control with the given ID among the descendants of the given control, or null.</summary>
        public static System.Web.UI.Control FindControl(System.Web.UI.Control parent, string id)
        {
            foreach (System.Web.UI.Control child in parent.Controls)
            {
                var found = child.ID == id ? child : FindControl(child, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static string GetFormValue(string fieldName)
        {
            return HttpContext.Current != null ? HttpContext.Current.Request.Form[fieldName] ?? string.Empty : string.Empty;
        }

        public static string GetQueryString(string key)
        {
            return GetQueryString(key, string.Empty);
        }

        /// <summary>Serves the current request from another URL (path and query string), as ASP.NET's RewritePath does.</summary>
        public static void RewriteUrl(string url)
        {
            HttpContext.Current?.RewritePath(url);
        }

        public static string GetQueryString(string key, string defaultValue)
        {
            // Outside a request, the query string of the URL the context shell page was opened with.
            var value = HttpContext.Current != null ? HttpContext.Current.Request.QueryString[key] : Context.ClientPage?.QueryString[key];
            return value ?? defaultValue;
        }

        public static string GetSessionString(string key, string defaultValue)
        {
            var session = HttpContext.Current != null ? HttpContext.Current.Session : null;
            return session != null && session[key] != null ? session[key].ToString() : defaultValue;
        }

        public static void SetSessionValue(string key, object value)
        {
            if (HttpContext.Current != null && HttpContext.Current.Session != null) {
                HttpContext.Current.Session[key] = value;
            }
        }

        public static void RemoveSessionValue(string key)
        {
            if (HttpContext.Current != null && HttpContext.Current.Session != null) {
                HttpContext.Current.Session.Remove(key);
            }
        }

        /// <summary>Posts the "name=value" entries of <paramref name="formData"/> as a form and returns the response body.</summary>
        public static string PostWebPage(string url, ArrayList formData)
        {
            using (var client = new WebClient()) {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString(url, string.Join("&", formData.Cast<object>()));
            }
        }

        public static string UrlEncode(string value)
        {
            return HttpUtility.UrlEncode(value);
        }

        public static string GetServerUrl()
        {
            return HttpContext.Current != null ? HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) : string.Empty;
        }
    }
}
