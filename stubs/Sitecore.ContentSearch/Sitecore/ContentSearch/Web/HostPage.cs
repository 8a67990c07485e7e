// Stand-in for the host's control panel: one plain page that rebuilds an index, saves a field of an item, deletes an item, publishes master to web and logs a user in.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using Sitecore.Configuration;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.Globalization;
using Sitecore.Publishing;

namespace Sitecore.ContentSearch.Web
{
    public class HostPage : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        private static readonly TimeSpan s_RebuildTimeout = TimeSpan.FromMinutes(5);

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var page = new StringBuilder("<html><body><h1>Host control panel</h1>");
            if (context.Request.HttpMethod == "POST")
            {
                string result;
                try
                {
                    result = Run(context.Request.Form);
                }
                catch (Exception exception)
                {
                    result = "Failed: " + exception;
                }
                page.Append("<pre>").Append(HttpUtility.HtmlEncode(result)).Append("</pre>");
            }
            page.Append(Form("rebuild", "Rebuild index", "index", string.Join(", ", ContentSearchManager.Indexes.Select(index => index.Name))))
                .Append(Form("save", "Save field", "item", "/sitecore/content/home", "language", "en", "field", "Title", "value", ""))
                .Append(Form("delete", "Delete item", "item", "/sitecore/content/home/about"))
                .Append(Form("publish", "Publish master to web"))
                .Append(Form("login", "Log in", "user", "sitecore\\admin", "password", ""))
                .Append("</body></html>");
            context.Response.ContentType = "text/html";
            context.Response.Write(page.ToString());
        }

        private static string Form(string action, string label, params string[] fields)
        {
            var form = new StringBuilder("<form method=\"post\"><input type=\"hidden\" name=\"action\" value=\"" + action + "\" />");
            for (var i = 0; i < fields.Length; i += 2)
            {
                form.Append(fields[i]).Append(" <input name=\"").Append(fields[i]).Append("\" value=\"").Append(HttpUtility.HtmlAttributeEncode(fields[i + 1])).Append("\" /> ");
            }
            return form.Append("<button>").Append(label).Append("</button></form>").ToString();
        }

        /// <summary>Runs the posted action as the host's own screens would, and tells its outcome.</summary>
        public static string Run(NameValueCollection form)
        {
            var master = Factory.GetDatabase("master");
            var item = string.IsNullOrEmpty(form["item"]) ? null : master.GetItem(form["item"], Language.Parse(form["language"] ?? "en"))
                ?? throw new ArgumentException("No item " + form["item"] + " in master");
            switch (form["action"])
            {
                case "rebuild":
                    var job = IndexCustodian.FullRebuild(ContentSearchManager.GetIndex(form["index"]));
                    var waited = System.Diagnostics.Stopwatch.StartNew();
                    while (!job.IsDone && waited.Elapsed < s_RebuildTimeout)
                    {
                        Thread.Sleep(200);
                    }
                    return "Rebuild of " + form["index"] + ": " + job.Status.State + (job.Status.Failed ? ", failed" : "") + "\n" + string.Join("\n", job.Status.Messages.Cast<string>());
                case "save":
                    item.Editing.BeginEdit();
                    item[form["field"]] = form["value"];
                    item.Editing.EndEdit();
                    return "Saved " + form["field"] + " of " + item.Paths.FullPath;
                case "delete":
                    item.Delete();
                    return "Deleted " + form["item"];
                case "publish":
                    PublishManager.WaitFor(PublishManager.Republish(master, new[] { Factory.GetDatabase("web") }, new[] { Language.Parse("en"), Language.Parse("fr") }));
                    return "Published master to web";
                case "login":
                    return global::Sitecore.Security.Authentication.AuthenticationManager.Login(form["user"], form["password"]) ? "Logged in as " + form["user"] : "Wrong user name or password";
                default:
                    throw new ArgumentException("Unknown action " + form["action"]);
            }
        }
    }
}
