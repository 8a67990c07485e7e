// Stand-in for the host's own httpRequestBegin processors: resolves the request's site (by host name, else "website"), database, language (sc_lang, else the site's) and item (the path below the site's start item).
using System;
using System.Linq;
using Sitecore.Configuration;
using Sitecore.Globalization;
using Sitecore.Sites;

namespace Sitecore.Pipelines.HttpRequest
{
    public class ResolveContext
    {
        public void Process(HttpRequestArgs args)
        {
            var request = args.Context.Request;
            var siteInfo = SiteContextFactory.Sites.FirstOrDefault(site => string.Equals(site["hostName"], request.Url.Host, StringComparison.OrdinalIgnoreCase));
            var site = siteInfo != null ? new SiteContext(siteInfo) : Factory.GetSite("website");
            if (site == null)
            {
                return;
            }
            Context.Site = site;
            Context.Database = site.Database;
            Context.ContentDatabase = site.ContentDatabase;
            Context.Language = Language.Parse(request.QueryString["sc_lang"] ?? (site.Language == "" ? "en" : site.Language));
            var path = request.Path.Split('.')[0].TrimEnd('/');
            Context.Item = site.Database?.GetItem(site.StartPath + path, Context.Language);
        }
    }
}
