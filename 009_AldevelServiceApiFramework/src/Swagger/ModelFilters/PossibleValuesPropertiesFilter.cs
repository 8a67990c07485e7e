/*
 * Schema filter that documents allowed values. For each property of the type that carries
 * PossibleValuesSwaggerAttribute and is present in the schema, it merges the attributes' values,
 * uses the first as the example and appends the sorted list to the description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.ModelFilters
{
    public class PossibleValuesPropertiesFilter : ISchemaFilter
    {
        /// <summary>
        /// {0} is the existing description and {1} the comma-joined values; a null description
        /// leaves a leading space.
        /// </summary>
        private const string POSSIBLE_VALUES_DESCRIPTION = "{0} Valid options are: {1}";

        #region ISchemaFilter

        public void Apply(Schema p_Schema, SchemaRegistry p_SchemaRegistry, Type p_Type)
        {
            foreach (PropertyInfo property in p_Type.GetProperties().Where(property => GetPossibleValuesAttributes(property).Any()))
            {
                if (p_Schema.properties.ContainsKey(property.Name))
                {
                    SetExampleAndDescription(p_Schema, property);
                }
            }
        }

        #endregion

        private IEnumerable<PossibleValuesSwaggerAttribute> GetPossibleValuesAttributes(PropertyInfo p_Property)
        {
            return p_Property.GetCustomAttributes(typeof(PossibleValuesSwaggerAttribute)).Cast<PossibleValuesSwaggerAttribute>();
        }


        private void SetExampleAndDescription(Schema p_Schema, PropertyInfo p_Property)
        {
            PossibleValuesSwaggerAttribute possibleValuesAttribute = PossibleValuesSwaggerAttribute.MergePossibleValues(GetPossibleValuesAttributes(p_Property));

            if (possibleValuesAttribute.ContainsPossibleValues)
            {
                // With merged values "open", "closed" and description "State.", the example
                // becomes "open" and the description "State. Valid options are: closed, open".
                p_Schema.properties[p_Property.Name].example = possibleValuesAttribute.PossibleValues.ElementAt(0);
                p_Schema.properties[p_Property.Name].description = string.Format(POSSIBLE_VALUES_DESCRIPTION, p_Schema.properties[p_Property.Name].description,
                string.Join(", ", possibleValuesAttribute.PossibleValues.OrderBy(value => value)));
            }
        }
    }
}
