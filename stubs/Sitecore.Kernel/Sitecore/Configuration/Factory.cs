// Stand-in for the host's Sitecore.Configuration.Factory: loads the host config (a base file plus every App_Config/Modules/**/*.config, then every App_Config/Include/**/*.config, with patch: attributes) and creates objects from its nodes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Web.Hosting;
using System.Xml;
using Sitecore.Data;
using Sitecore.IO;
using Sitecore.Sites;

namespace Sitecore.Configuration
{
    public static class Factory
    {
        public const string PatchNamespace = "http://www.sitecore.net/xmlconfig/";

        private static readonly object s_Lock = new object();
        private static XmlDocument s_Configuration;
        private static string s_SiteRoot;

        /// <summary>The folder the site runs from: the base config is App_Config/Sitecore.config under it.</summary>
        public static string SiteRoot
        {
            get { return s_SiteRoot ?? HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>Loads the configuration of the site at <paramref name="siteRoot"/>, and its databases afresh.</summary>
        public static void Load(string siteRoot)
        {
            lock (s_Lock)
            {
                s_SiteRoot = siteRoot;
                s_Configuration = null;
                foreach (var node in GetConfigNodes("databases/database").OfType<XmlElement>())
                {
                    LoadDatabase(node);
                }
            }
        }

        public static void Reset()
        {
            lock (s_Lock)
            {
                s_Configuration = null;
            }
        }

        public static XmlDocument GetConfiguration()
        {
            lock (s_Lock)
            {
                if (s_Configuration == null)
                {
                    // Only App_Config/Sitecore.config and these two folders are read, in a fixed
                    // order; the host also orders its config folders through
                    // App_Config/Layers.config, applies role: and search: rule attributes, and
                    // replaces $(name) variables such as $(dataFolder), and this stub does none of
                    // these.
                    var configFolder = Path.Combine(SiteRoot, "App_Config");
                    var document = new XmlDocument();
                    document.Load(Path.Combine(configFolder, "Sitecore.config"));
                    // The modules' configs (App_Config/Modules/**) first, then App_Config/Include/**, whose files may patch them.
                    foreach (var includeFolder in new[] { "Modules", "Include" }.Select(name => Path.Combine(configFolder, name)).Where(Directory.Exists))
                    {
                        foreach (var file in IncludeFiles(includeFolder))
                        {
                            var include = new XmlDocument();
                            include.Load(file);
                            var patch = include.DocumentElement.LocalName == "sitecore" ? include.DocumentElement : include.DocumentElement["sitecore"];
                            if (patch != null)
                            {
                                Merge(document.DocumentElement, patch, Path.GetFileName(file));
                            }
                        }
                    }
                    s_Configuration = document;
                }
                return s_Configuration;
            }
        }

        private static IEnumerable<string> IncludeFiles(string folder)
        {
            return Directory.GetFiles(folder, "*.config").OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                .Concat(Directory.GetDirectories(folder).OrderBy(dir => dir, StringComparer.OrdinalIgnoreCase).SelectMany(IncludeFiles));
        }

        // Merges a patch element into the target element: its plain and set: attributes, its text, and its children, applying
        // the patch: attributes; an added element gets patch:source, its file's name.
        private static void Merge(XmlElement target, XmlElement patch, string source)
        {
            foreach (var attribute in Keys(patch).Concat(patch.Attributes.OfType<XmlAttribute>().Where(attribute => attribute.NamespaceURI == PatchNamespace + "set/")))
            {
                target.SetAttribute(attribute.LocalName, attribute.Value);
            }
            var children = patch.ChildNodes.OfType<XmlElement>().ToList();
            if (children.Count == 0 && patch.ChildNodes.OfType<XmlText>().Any())
            {
                target.InnerText = patch.InnerText;
            }
            foreach (var child in children)
            {
                if (child.NamespaceURI == PatchNamespace)
                {
                    if (child.LocalName == "attribute")
                    {
                        target.SetAttribute(child.GetAttribute("name"), child.GetAttribute("value") != "" ? child.GetAttribute("value") : child.InnerText);
                    }
                    else if (child.LocalName == "delete")
                    {
                        target.ParentNode?.RemoveChild(target);
                        return;
                    }
                    continue;
                }
                var before = child.GetAttribute("before", PatchNamespace);
                var after = child.GetAttribute("after", PatchNamespace);
                var instead = child.GetAttribute("instead", PatchNamespace);
                var anchorPath = instead != "" ? instead : before != "" ? before : after;
                if (anchorPath != "")
                {
                    var anchor = target.SelectSingleNode(anchorPath);
                    var copy = NewElement(target, child, source);
                    Merge(copy, child, source);
                    if (anchor == null)
                    {
                        target.AppendChild(copy);
                    }
                    else if (instead != "")
                    {
                        target.ReplaceChild(copy, anchor);
                    }
                    else if (before != "")
                    {
                        target.InsertBefore(copy, anchor);
                    }
                    else
                    {
                        target.InsertAfter(copy, anchor);
                    }
                    continue;
                }
                var existing = target.ChildNodes.OfType<XmlElement>().FirstOrDefault(element => Matches(element, child));
                if (existing == null)
                {
                    existing = target.AppendChild(NewElement(target, child, source)) as XmlElement;
                }
                Merge(existing, child, source);
            }
        }

        private static XmlElement NewElement(XmlElement target, XmlElement patch, string source)
        {
            var element = target.OwnerDocument.CreateElement(patch.Prefix, patch.LocalName, patch.NamespaceURI);
            element.Attributes.Append(target.OwnerDocument.CreateAttribute("patch", "source", PatchNamespace)).Value = source;
            return element;
        }

        // An element patches the first existing one of the same name and the same name attribute, or, without a name, the same other attributes.
        private static bool Matches(XmlElement existing, XmlElement patch)
        {
            if (existing.LocalName != patch.LocalName || existing.NamespaceURI != patch.NamespaceURI)
            {
                return false;
            }
            if (patch.HasAttribute("name"))
            {
                return existing.GetAttribute("name") == patch.GetAttribute("name");
            }
            return Keys(patch).All(key => existing.GetAttribute(key.LocalName) == key.Value);
        }

        private static IEnumerable<XmlAttribute> Keys(XmlElement element)
        {
            return element.Attributes.OfType<XmlAttribute>().Where(attribute => attribute.NamespaceURI == "");
        }

        public static XmlNode GetConfigNode(string xpath)
        {
            return Select(xpath, (node, path) => node.SelectSingleNode(path));
        }

        public static XmlNode GetConfigNode(string xpath, bool assert)
        {
            var node = GetConfigNode(xpath);
            if (node == null && assert)
            {
                throw new InvalidOperationException("Could not find configuration node: " + xpath);
            }
            return node;
        }

        public static XmlNodeList GetConfigNodes(string xpath)
        {
            return Select(xpath, (node, path) => node.SelectNodes(path));
        }

        private static T Select<T>(string xpath, Func<XmlNode, string, T> select)
        {
            var document = GetConfiguration();
            return xpath.StartsWith("/") ? select(document, xpath) : select(document.DocumentElement, xpath);
        }

        public static Database GetDatabase(string name)
        {
            return GetDatabase(name, true);
        }

        /// <summary>The database of that name; a configured one (databases/database[@id]) is made on first use, with the items of its dataFile and the properties of its propertiesFile.</summary>
        public static Database GetDatabase(string name, bool assert)
        {
            lock (s_Lock)
            {
                if (Database.GetDatabaseNames().Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    return Database.GetDatabase(name);
                }
                var node = GetConfigNode("databases/database[@id='" + name + "']") as XmlElement;
                if (node == null)
                {
                    return assert ? Database.GetDatabase(name) : null;
                }
                return LoadDatabase(node);
            }
        }

        private static Database LoadDatabase(XmlElement node)
        {
            var database = new Database(node.GetAttribute("id"));
            if (node.HasAttribute("dataFile"))
            {
                ItemDataFile.Load(database, FileUtil.MapPath(node.GetAttribute("dataFile")));
            }
            if (node.HasAttribute("propertiesFile"))
            {
                database.Properties = new DatabaseProperties(FileUtil.MapPath(node.GetAttribute("propertiesFile")));
            }
            return database;
        }

        public static MasterVariablesReplacer GetMasterVariablesReplacer()
        {
            return new MasterVariablesReplacer();
        }

        public static string[] GetDatabaseNames()
        {
            return GetConfigNodes("databases/database").OfType<XmlElement>().Select(node => node.GetAttribute("id")).ToArray();
        }

        public static SiteContext GetSite(string siteName)
        {
            return SiteContextFactory.GetSiteContext(siteName);
        }

        public static string[] GetSiteNames()
        {
            return SiteContextFactory.Sites.Select(site => site.Name).ToArray();
        }

        public static object CreateObject(string configPath, bool assert)
        {
            return CreateObject(GetConfigNode(configPath, assert), assert);
        }

        public static T CreateObject<T>(XmlNode configNode) where T : class
        {
            return CreateObject(configNode, true) as T;
        }

        /// <summary>
        /// Creates the object a node describes: <c>ref</c> (another node's path) or <c>type</c>, <c>param</c> children as constructor
        /// arguments, then each other child element sets the property of its name, or with <c>hint="raw:Method"</c> hands each of its
        /// child nodes to Method, or with <c>hint="list:Method"</c> hands each of its children's values to Method.
        /// </summary>
        public static object CreateObject(XmlNode configNode, bool assert)
        {
            var element = configNode as XmlElement;
            object result = null;
            if (element != null && element.HasAttribute("ref"))
            {
                result = CreateObject(element.GetAttribute("ref"), assert);
            }
            else if (element != null && element.HasAttribute("type"))
            {
                var type = GetType(element.GetAttribute("type"));
                var args = element.ChildNodes.OfType<XmlElement>().Where(child => child.LocalName == "param").Select(GetValue).ToArray();
                result = Construct(type, args);
            }
            if (result == null)
            {
                if (assert)
                {
                    throw new InvalidOperationException("Could not create an object from the configuration node: " + configNode?.OuterXml);
                }
                return null;
            }
            foreach (var child in element.ChildNodes.OfType<XmlElement>().Where(child => child.LocalName != "param"))
            {
                var hint = child.GetAttribute("hint");
                if (hint.StartsWith("raw:"))
                {
                    foreach (var item in child.ChildNodes.OfType<XmlElement>())
                    {
                        Invoke(result, hint.Substring(4), item);
                    }
                }
                else if (hint.StartsWith("list:"))
                {
                    foreach (var item in child.ChildNodes.OfType<XmlElement>())
                    {
                        Invoke(result, hint.Substring(5), GetValue(item));
                    }
                }
                else if (hint != "skip")
                {
                    var property = result.GetType().GetProperties().FirstOrDefault(candidate => candidate.CanWrite && string.Equals(candidate.Name, child.LocalName, StringComparison.OrdinalIgnoreCase));
                    var value = property != null ? GetValue(child) : null;
                    if (value != null && CanConvert(value, property.PropertyType))
                    {
                        property.SetValue(result, ConvertTo(value, property.PropertyType));
                    }
                }
            }
            return result;
        }

        /// <summary>Resolves a type name, assembly-qualified or not.</summary>
        public static Type GetType(string typeName)
        {
            var type = Type.GetType(typeName.Trim(), false, true);
            if (type == null)
            {
                var name = typeName.Split(',')[0].Trim();
                type = AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(name, false, true)).FirstOrDefault(found => found != null);
            }
            if (type == null)
            {
                throw new InvalidOperationException("Could not resolve the type: " + typeName);
            }
            return type;
        }

        // The value of a node: the object it describes, or its text.
        private static object GetValue(XmlElement node)
        {
            return node.HasAttribute("type") || node.HasAttribute("ref") ? CreateObject(node, true) : node.InnerText.Trim();
        }

        private static object Construct(Type type, object[] args)
        {
            foreach (var constructor in type.GetConstructors().Where(candidate => candidate.GetParameters().Length == args.Length))
            {
                var parameters = constructor.GetParameters();
                if (parameters.Select((parameter, index) => CanConvert(args[index], parameter.ParameterType)).All(ok => ok))
                {
                    return Call(() => constructor.Invoke(parameters.Select((parameter, index) => ConvertTo(args[index], parameter.ParameterType)).ToArray()));
                }
            }
            throw new InvalidOperationException("No constructor of " + type.FullName + " takes " + args.Length + " configured parameters.");
        }

        private static void Invoke(object target, string methodName, object arg)
        {
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(candidate => candidate.Name == methodName && candidate.GetParameters().Length == 1 && CanConvert(arg, candidate.GetParameters()[0].ParameterType));
            if (method == null)
            {
                throw new InvalidOperationException("No method " + methodName + " on " + target.GetType().FullName + " takes " + arg);
            }
            Call(() => method.Invoke(target, new[] { ConvertTo(arg, method.GetParameters()[0].ParameterType) }));
        }

        /// <summary>Runs a reflected call, rethrowing what the called member threw.</summary>
        public static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static bool CanConvert(object value, Type type)
        {
            return value == null ? !type.IsValueType : type.IsInstanceOfType(value) || (value is string && (ParseMethod(type) != null || typeof(IConvertible).IsAssignableFrom(type) || type.IsEnum || type == typeof(TimeSpan) || type == typeof(Guid)));
        }

        private static MethodInfo ParseMethod(Type type)
        {
            return type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
        }

        private static object ConvertTo(object value, Type type)
        {
            var text = value as string;
            if (text == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(TimeSpan))
            {
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Guid))
            {
                return Guid.Parse(text);
            }
            var parse = ParseMethod(type);
            return parse != null && !typeof(IConvertible).IsAssignableFrom(type) ? Call(() => parse.Invoke(null, new object[] { text })) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
