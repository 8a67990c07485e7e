// Stand-in for the host's shell layout files: finds the plain XML layout of a shell control under the site's "sitecore modules/Shell"
// (a root element named after the control, whose CodeBeside attribute names its class) and builds the control's tree from it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Xml;
using Sitecore.Configuration;

namespace Sitecore.Web.UI.XmlControls
{
    public static class LayoutReader
    {
        /// <summary>The folder below the site root that holds the layouts, in any sub-folder.</summary>
        public const string LayoutFolder = "sitecore modules/Shell";

        private static readonly string[] s_ControlNamespaces = { "Sitecore.Web.UI.HtmlControls", "Sitecore.Web.UI.XmlControls", "System.Web.UI.WebControls", "System.Web.UI.HtmlControls" };

        /// <summary>
        /// Creates the code beside of the named control and its controls: each child element is a control (another layout's control
        /// by its name, a shell control by its class name, or a class of the element's XML namespace, "Namespace[, Assembly]"), each
        /// attribute sets a property; a control with an ID is set into the code beside's field or property of that name. The controls
        /// go into the code beside when it is a control, else (a form) into <paramref name="container"/>.
        /// </summary>
        public static object Create(string controlName, System.Web.UI.Control container)
        {
            var layout = Find(controlName);
            if (layout == null)
            {
                throw new InvalidOperationException("No layout in " + LayoutFolder + " names the control " + controlName);
            }
            var codeBeside = Factory.Call(() => Activator.CreateInstance(Factory.GetType(layout.GetAttribute("CodeBeside"))));
            var owner = codeBeside as System.Web.UI.Control ?? container;
            foreach (var element in layout.ChildNodes.OfType<XmlElement>())
            {
                owner.Controls.Add(Build(element, codeBeside));
            }
            return codeBeside;
        }

        // The layouts of each site's folder, by control name, read once.
        private static readonly ConcurrentDictionary<string, Dictionary<string, XmlElement>> s_Layouts = new ConcurrentDictionary<string, Dictionary<string, XmlElement>>();

        private static XmlElement Find(string controlName)
        {
            var layouts = s_Layouts.GetOrAdd(Path.Combine(Factory.SiteRoot, LayoutFolder), folder => !Directory.Exists(folder)
                ? new Dictionary<string, XmlElement>()
                : Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories).Select(file =>
                {
                    var document = new XmlDocument();
                    document.Load(file);
                    return document.DocumentElement;
                }).ToDictionary(layout => layout.Name));
            XmlElement found;
            return layouts.TryGetValue(controlName, out found) ? found : null;
        }

        private static System.Web.UI.Control Build(XmlElement element, object codeBeside)
        {
            var control = element.NamespaceURI == "" && Find(element.Name) != null
                ? (System.Web.UI.Control)Create(element.Name, null)
                : (System.Web.UI.Control)Factory.Call(() => Activator.CreateInstance(GetControlType(element)));
            foreach (var attribute in element.Attributes.OfType<XmlAttribute>().Where(attribute => attribute.Prefix != "xmlns" && attribute.Name != "xmlns"))
            {
                var property = control.GetType().GetProperties().FirstOrDefault(candidate => candidate.Name == attribute.Name && candidate.CanWrite);
                if (property != null)
                {
                    property.SetValue(control, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
                }
                else
                {
                    ((IAttributeAccessor)control).SetAttribute(attribute.Name, attribute.Value);
                }
            }
            foreach (var child in element.ChildNodes.OfType<XmlElement>())
            {
                control.Controls.Add(Build(child, codeBeside));
            }
            if (!string.IsNullOrEmpty(control.ID))
            {
                Bind(codeBeside, control);
            }
            return control;
        }

        private static Type GetControlType(XmlElement element)
        {
            if (element.NamespaceURI != "")
            {
                var parts = element.NamespaceURI.Split(',');
                return Factory.GetType(parts[0].Trim() + "." + element.LocalName + (parts.Length > 1 ? ", " + parts[1].Trim() : ""));
            }
            var type = s_ControlNamespaces.Select(name => typeof(System.Web.UI.Control).Assembly.GetType(name + "." + element.Name)
                ?? typeof(LayoutReader).Assembly.GetType(name + "." + element.Name)).FirstOrDefault(found => found != null);
            if (type == null)
            {
                throw new InvalidOperationException("No layout or shell control is named " + element.Name);
            }
            return type;
        }

        // Sets the control into the code beside's field or property named as its ID, where the code beside (or a base class) has one.
        private static void Bind(object codeBeside, System.Web.UI.Control control)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = codeBeside.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(control.ID, flags);
                var property = type.GetProperty(control.ID, flags);
                if (field != null)
                {
                    field.SetValue(codeBeside, control);
                    return;
                }
                if (property != null && property.CanWrite)
                {
                    property.SetValue(codeBeside, control);
                    return;
                }
            }
        }
    }
}
