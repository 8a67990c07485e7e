// Stand-in for Swashbuckle's Swashbuckle.Application.SwaggerUiHandler: serves a plain page that lists the operations of the chosen document and sends requests to them, and the injected scripts.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Swashbuckle.Application
{
    public class SwaggerUiHandler : HttpMessageHandler
    {
        /// <summary>
        /// A single plain page stands in for swagger-ui's files: it lists each operation with
        /// inputs and a Send button, but shows no models, authorization or validator badge.
        /// </summary>
        private const string PAGE = @"<!DOCTYPE html>
<html><head><meta charset=""utf-8""><title>API</title></head><body>
<select id=""doc"">{0}</select><h1 id=""title""></h1><div id=""ops"" data-expansion=""{1}""></div>
<script>
function el(tag, text, parent) {{ var e = document.createElement(tag); if (text) e.textContent = text; if (parent) parent.appendChild(e); return e; }}
function load() {{
  var ops = document.getElementById('ops'); ops.innerHTML = '';
  fetch(document.getElementById('doc').value).then(function (r) {{ return r.json(); }}).then(function (doc) {{
    document.getElementById('title').textContent = doc.info.title;
    Object.keys(doc.paths).forEach(function (path) {{ Object.keys(doc.paths[path]).forEach(function (verb) {{
      var op = doc.paths[path][verb], box = el('details', null, ops), out;
      box.open = ops.dataset.expansion === 'Full';
      el('summary', verb.toUpperCase() + ' ' + path + ' (' + op.tags.join(', ') + ')', box);
      var inputs = (op.parameters || []).map(function (p) {{
        var label = el('label', p.name + ' (' + p.in + ') ', el('div', null, box));
        var input = el(p.in === 'body' ? 'textarea' : 'input', null, label); input.name = p.name; return [p, input];
      }});
      el('button', 'Send', box).onclick = function () {{
        var url = (doc.basePath || '') + path, query = [], headers = {{'Content-Type': 'application/json'}}, body;
        inputs.forEach(function (pi) {{ var p = pi[0], v = pi[1].value; if (v === '') return;
          if (p.in === 'path') url = url.replace('{{' + p.name + '}}', encodeURIComponent(v));
          else if (p.in === 'query') query.push(encodeURIComponent(p.name) + '=' + encodeURIComponent(v));
          else if (p.in === 'header') headers[p.name] = v; else body = v; }});
        fetch(url + (query.length ? '?' + query.join('&') : ''), {{ method: verb.toUpperCase(), headers: headers, body: body }})
          .then(function (r) {{ return r.text().then(function (t) {{ out.textContent = r.status + '\n' + t; }}); }});
      }};
      out = el('pre', null, box);
    }}); }});
  }});
}}
document.getElementById('doc').onchange = load; load();
</script>
{2}</body></html>";

        private readonly SwaggerUiConfig m_UiConfig;
        private readonly string m_RouteTemplate;

        public SwaggerUiHandler(SwaggerUiConfig uiConfig, string routeTemplate)
        {
            m_UiConfig = uiConfig;
            m_RouteTemplate = routeTemplate;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string assetPath = (string) request.GetRouteData().Values["assetPath"] ?? "";
            string root = (request.GetRequestContext()?.VirtualPathRoot ?? "/").TrimEnd('/') + "/";
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            if (m_UiConfig.Scripts.ContainsKey(assetPath)) {
                var script = m_UiConfig.Scripts[assetPath];
                response.Content = new StreamContent(script.Key.GetManifestResourceStream(script.Value));
                response.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/javascript");
            } else if (assetPath == "" || assetPath == "index") {
                var docs = m_UiConfig.ShowsDiscoveryUrlSelector ? m_UiConfig.DiscoveryPaths : m_UiConfig.DiscoveryPaths.Take(1);
                string uiRoot = root + m_RouteTemplate.Substring(0, m_RouteTemplate.IndexOf('{'));
                // Expansion only decides whether each operation box starts open, for Full; List
                // and None both start closed, unlike swagger-ui, where List shows the operations
                // unfolded from their groups.
                response.Content = new StringContent(string.Format(PAGE,
                    string.Concat(docs.Select(path => string.Format("<option value=\"{0}{1}\">{1}</option>", root, WebUtility.HtmlEncode(path)))),
                    m_UiConfig.Expansion,
                    string.Concat(m_UiConfig.Scripts.Keys.Select(key => string.Format("<script src=\"{0}{1}\"></script>", uiRoot, key)))), Encoding.UTF8, "text/html");
            } else {
                // Any other asset path gets 404 here, where Swashbuckle serves swagger-ui's
                // embedded files.
                response.StatusCode = HttpStatusCode.NotFound;
            }
            return Task.FromResult(response);
        }
    }
}
