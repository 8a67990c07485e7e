using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
    /// <summary>
    /// Used to attach string mappings to enum fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringMappingAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        public String[] Values { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringMappingAttribute"/> class.
        /// </summary>
        /// <param name="p_Values">The values.</param>
        public StringMappingAttribute(params string[] p_Values)
        {
            Precondition.NotEmpty(p_Values, () => p_Values);

            // The array is stored by reference, so later changes to it show through Values.
            Values = p_Values;
        }
    }
}
