// Stand-in for Swashbuckle's Swashbuckle.Swagger.SchemaRegistry: builds schemas from .NET types by reflection, keeps model types as definitions and runs the schema filters on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;

namespace Swashbuckle.Swagger
{
    public class SchemaRegistry
    {
        private readonly IEnumerable<ISchemaFilter> m_SchemaFilters;

        public IDictionary<string, Schema> Definitions { get; private set; }

        public SchemaRegistry(IEnumerable<ISchemaFilter> schemaFilters)
        {
            m_SchemaFilters = schemaFilters ?? Enumerable.Empty<ISchemaFilter>();
            Definitions = new SortedDictionary<string, Schema>();
        }

        /// <summary>Schema of a type: inline for primitives and lists, a reference to a definition for models; null for raw responses.</summary>
        public Schema GetOrRegister(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(void) || typeof(HttpResponseMessage).IsAssignableFrom(type) || typeof(IHttpActionResult).IsAssignableFrom(type)) {
                return null;
            }
            if (type.IsEnum) {
                // Enums always become strings of their names here; Swashbuckle gives integer
                // values unless it is set to describe enums as strings.
                return new Schema { type = "string", @enum = Enum.GetNames(type).Cast<object>().ToList() };
            }
            Schema primitive = Primitive(type);
            if (primitive != null) {
                return primitive;
            }
            if (type == typeof(object) || typeof(IDictionary).IsAssignableFrom(type)) {
                return new Schema { type = "object" };
            }
            Type item = type.IsArray ? type.GetElementType() : type.GetInterfaces().Concat(new[] { type })
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (item != null) {
                return new Schema { type = "array", items = GetOrRegister(item) };
            }
            string id = type.IsGenericType ? type.Name.Split('`')[0] + "[" + string.Join(",", type.GetGenericArguments().Select(a => a.Name)) + "]" : type.Name;
            // Two types with the same id silently share the first one's definition here;
            // Swashbuckle throws on such conflicting schema ids.
            if (!Definitions.ContainsKey(id)) {
                var schema = new Schema { type = "object", properties = new Dictionary<string, Schema>() };
                Definitions[id] = schema;
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0)) {
                    // Property names are the .NET names here; Swashbuckle takes them from
                    // Json.NET's contract, so JsonProperty names and ignored properties count
                    // there.
                    schema.properties[property.Name] = GetOrRegister(property.PropertyType) ?? new Schema { type = "object" };
                }
                foreach (ISchemaFilter filter in m_SchemaFilters) {
                    filter.Apply(schema, this, type);
                }
            }
            return new Schema { @ref = "#/definitions/" + id };
        }

        private static Schema Primitive(Type type)
        {
            if (type == typeof(bool)) return new Schema { type = "boolean" };
            if (type == typeof(byte) || type == typeof(short) || type == typeof(int)) return new Schema { type = "integer", format = "int32" };
            if (type == typeof(long)) return new Schema { type = "integer", format = "int64" };
            // Floating types get no format here, where Swashbuckle gives "float" or "double".
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) return new Schema { type = "number" };
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset)) return new Schema { type = "string", format = "date-time" };
            if (type == typeof(string) || type == typeof(char) || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(Uri)) return new Schema { type = "string" };
            return null;
        }
    }
}
