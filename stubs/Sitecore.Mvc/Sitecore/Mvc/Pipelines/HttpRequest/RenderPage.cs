// Stand-in for the host's MVC page rendering: an httpRequestBegin processor that renders the context item's renderings (its layout field) through ASP.NET MVC's view engines; a rendering item names its view ("Path") and its model's type ("Model"), which is created, initialized with the rendering and handed to the view.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Layouts;
using Sitecore.Mvc.Presentation;
using Sitecore.Pipelines.HttpRequest;

namespace Sitecore.Mvc.Pipelines.HttpRequest
{
    public class RenderPage : HttpRequestProcessor
    {
        public override void Process(HttpRequestArgs args)
        {
            var item = Context.Item;
            var layout = item == null ? "" : item[FieldIDs.LayoutField];
            var device = string.IsNullOrEmpty(layout) ? null : LayoutDefinition.Parse(layout).Devices.Cast<DeviceDefinition>()
                .FirstOrDefault(candidate => Context.Device == null || string.Equals(candidate.ID, Context.Device.ID.ToString(), StringComparison.OrdinalIgnoreCase));
            if (device == null)
            {
                return;
            }
            var routeData = new RouteData();
            routeData.Values["controller"] = "Page";
            var controllerContext = new ControllerContext(new HttpContextWrapper(args.Context), routeData, new PageController());
            var writer = new StringWriter();
            // The device's layout is not rendered. Every rendering of the chosen device is
            // written, in order, into this fixed HTML wrapper. Sitecore MVC, by contrast, renders
            // the layout's view and places the renderings into its placeholders.
            writer.WriteLine("<!DOCTYPE html><html><body>");
            foreach (RenderingDefinition definition in device.Renderings)
            {
                Render(definition, item, controllerContext, writer);
            }
            writer.WriteLine("</body></html>");
            args.Context.Response.ContentType = "text/html";
            args.Context.Response.Write(writer.ToString());
            args.Context.ApplicationInstance.CompleteRequest();
        }

        private static void Render(RenderingDefinition definition, Item page, ControllerContext controllerContext, TextWriter writer)
        {
            var renderingItem = page.Database.GetItem(definition.ItemID) ?? throw new InvalidOperationException("The rendering " + definition.ItemID + " was not found.");
            var dataSource = string.IsNullOrEmpty(definition.Datasource) ? null : page.Database.GetItem(definition.Datasource, page.Language);
            var rendering = new Rendering { Item = dataSource ?? page, DataSource = definition.Datasource };
            if (Guid.TryParse(definition.UniqueId, out var uniqueId))
            {
                rendering.UniqueId = uniqueId;
            }
            rendering.Properties["Parameters"] = definition.Parameters;
            var model = string.IsNullOrEmpty(renderingItem["Model"]) ? null : Activator.CreateInstance(Type.GetType(renderingItem["Model"], true));
            using (RenderingContext.EnterContext(rendering))
            {
                (model as IRenderingModel)?.Initialize(rendering);
                var view = ViewEngines.Engines.FindPartialView(controllerContext, renderingItem["Path"]).View ?? throw new InvalidOperationException("The view " + renderingItem["Path"] + " was not found.");
                view.Render(new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), writer), writer);
            }
        }

        private class PageController : Controller
        {
        }
    }
}
