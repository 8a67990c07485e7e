/*
 * Schema filter that drops from a type's Swagger schema each public property marked
 * ExcludeFromSwaggerAttribute, found by reflection over the CLR type the schema was built from.
 */
using System;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.ModelFilters
{
    public class ExcludePropertiesFilter : ISchemaFilter
    {
        #region ISchemaFilter

        public void Apply(Schema p_Schema, SchemaRegistry p_SchemaRegistry, Type p_Type)
        {
            Precondition.NotNull(p_Schema, () => p_Schema);
            Precondition.NotNull(p_SchemaRegistry, () => p_SchemaRegistry);
            Precondition.NotNull(p_Type, () => p_Type);

            var toExclude = p_Type.GetProperties()
                .Where(property => property.GetCustomAttribute(typeof(ExcludeFromSwaggerAttribute)) != null).Select(p => p.Name);

            foreach (var property in toExclude)
            {
                // Matching uses the CLR property name exactly as the schema key. A name absent
                // from the schema, for instance one renamed during serialization, is skipped.
                if (p_Schema.properties.ContainsKey(property))
                {
                    p_Schema.properties.Remove(property);
                }
            }
        }

        #endregion
    }
}
