using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Collections
{
    /// <summary>
    /// This class provides various methods to resolve enum values, add value mapping to enums and retrieve custom attributes from enums.
    /// 
    /// NOTE: For similar classes, prefer <see cref="EnumMappingHelper"/>
    /// </summary>
    public class EnumMappingResolver : IEnumMappingResolver
    {
        /// <summary>
        /// Tries to parse a mapping value for a particular enum. The out parameter will be assigned
        /// if a value is found, otherwise a matching default value will be assigned.
        /// </summary>
        /// <typeparam name="T">Enumeration type.</typeparam>
        /// <param name="p_Value">The value to parse.</param>
        /// <param name="p_ParsedValue">The parsed enum value.</param>
        /// <returns>True if an enum is found. False if no value was found.</returns>
        public bool TryParseFromMapping<T>(string p_Value, out T p_ParsedValue) where T : struct
        {
            // Set first so a failed parse always yields the zero value of T, even if no member has
            // that value.
            p_ParsedValue = default(T);
            bool foundEnum = false;
            // Enum.GetValues returns members sorted by underlying value. When two members map the
            // same string, the first in that order wins.
            foreach (var enumValue in Enum.GetValues(typeof(T)).Cast<T>())
            {
                if (GetEnumMappingValues(enumValue).Any((mapping) => StringUtilities.EqualsIgnoreCase(mapping, p_Value)))
                {
                    p_ParsedValue = enumValue;
                    foundEnum = true;
                    break;
                }
            }

            return foundEnum;
        }

        /// <summary>
        /// Gets the enum for a given attribute string.
        /// </summary>
        /// <typeparam name="TCustomAttributeType">Custom attribute type.</typeparam>
        /// <typeparam name="T">Enumeration type.</typeparam>
        /// <param name="p_Value">The enum.</param>
        /// <returns>A collection of <see cref="Attribute"/>s.</returns>
        public IEnumerable<TCustomAttributeType> GetEnumAttribute<TCustomAttributeType, T>(T p_Value) where TCustomAttributeType : Attribute where T : struct
        {
            TCustomAttributeType[] attributes = new TCustomAttributeType[] { };
            // Undefined values, such as combined flags, give an empty array instead of failing on
            // GetField.
            if (Enum.IsDefined(typeof(T), p_Value))
            {
                // ToString picks one name when members share a value, so attributes come from that
                // field only. GetCustomAttributes with a type argument returns an array of that
                // type, which lets the cast succeed.
                attributes = (TCustomAttributeType[])p_Value
                .GetType()
                .GetField(p_Value.ToString())
                .GetCustomAttributes(typeof(TCustomAttributeType), false);
            }

            return attributes;
        }

        /// <summary>
        /// Retrieves the enum value given an attribute string.
        /// </summary>
        /// <typeparam name="T">Enumeration type.</typeparam>
        /// <param name="p_Value">The enum.</param>
        /// <returns>A collection of strings which corresponds to the enumeration values.</returns>
        public IEnumerable<string> GetEnumMappingValues<T>(T p_Value) where T : struct
        {
            IEnumerable<string> values = Enumerable.Empty<string>();

            var stringMappingAttributes = GetEnumAttribute<StringMappingAttribute, T>(p_Value);
            if (stringMappingAttributes.Any())
            {
                // StringMappingAttribute does not allow multiple use, so a field carries at most
                // one and First loses nothing.
                values = stringMappingAttributes.First().Values;
            }

            return values;
        }
    }
}
