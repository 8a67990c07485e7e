/*
 * Property attribute listing the string values a property may take. AllowMultiple lets one
 * property carry several of them, which MergePossibleValues combines into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Swagger.ModelFilters
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class PossibleValuesSwaggerAttribute : Attribute
    {
        public IEnumerable<string> PossibleValues { get; private set; }

        public Boolean ContainsPossibleValues
        {
            // False for a null array, such as from an explicit null argument, and for an attribute
            // given no values.
            get { return PossibleValues != null && PossibleValues.Any(); }
        }

        public PossibleValuesSwaggerAttribute(params string[] p_PossibleValues)
        {
            PossibleValues = p_PossibleValues;
        }

        public static PossibleValuesSwaggerAttribute MergePossibleValues(IEnumerable<PossibleValuesSwaggerAttribute> p_PossibleValuesSwaggerAttributes)
        {
            Precondition.NotNull(p_PossibleValuesSwaggerAttributes, () => p_PossibleValuesSwaggerAttributes);

            // Skips attributes with no values and removes duplicates, so ("a","b") and ("b","c")
            // merge to a, b, c. The result is a deferred query over the inputs.
            return new PossibleValuesSwaggerAttribute() { PossibleValues = p_PossibleValuesSwaggerAttributes.Where(attribute => attribute.ContainsPossibleValues).SelectMany(attribute => attribute.PossibleValues).Distinct() };
        }
    }
}
