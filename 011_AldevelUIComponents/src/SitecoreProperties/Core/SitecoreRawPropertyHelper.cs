/*
 * Resolves a model property's value from a dictionary of named raw text fields, then passes the
 * result through an optional modifier type. The value comes either from a converter type named on
 * the attribute or from built-in conversion. GetValueFromProperty picks between
 * ApplyPropertyConverter and ConvertRawProperty, and both read the field text through
 * GetRawPropertyValue. Built-in conversion tries the data-type reader first. It then splits
 * enumerable targets into items that recurse through ConvertRawProperty, and otherwise falls back
 * to Convert.ChangeType. A new modifier instance is created on every call, and the helper keeps no
 * state besides the injected reflection factory and the reader.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.SitecoreProperties.Exceptions;
using Aldevel.UI.Components.Validation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Aldevel.UI.Components.SitecoreProperties.Core
{
    public class SitecoreRawPropertyHelper : ISitecoreRawPropertyHelper
    {
        private readonly IAldevelReflectionFactory m_ReflectionFactory;

        public SitecoreRawPropertyHelper(IAldevelReflectionFactory m_ReflectionFactory)
        {
            Precondition.NotNull(m_ReflectionFactory, () => m_ReflectionFactory);
            this.m_ReflectionFactory = m_ReflectionFactory;
        }

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Any of these characters ends an item when an enumerable value is split, so both "a;b|c"
        /// and text on separate lines give separate items.
        /// </summary>
        private static readonly char[] s_CharactersToSplitOn = new[] { ';', '\r', '\n', '|', ',' };
        public const string DEFAULT_ARRAY_SEPARATOR = ",";

        /// <summary>
        /// Consulted before any other built-in conversion, so a type it accepts never reaches the
        /// enumerable or ChangeType branches.
        /// </summary>
        private readonly SitecoreDataTypesPropertyReader m_SitecoreDataTypesPropertyReader = new SitecoreDataTypesPropertyReader();

        /// <summary>
        /// Fetch a Sitecore item field value for a specified model property.
        /// Can convert the raw value or use a property converter if there is one.
        /// </summary>
        /// <param name="p_Type">Type of the model property that we are fetching the value for.</param>
        /// <param name="p_SitecoreProperty">Property that contains the information about the Sitecore property to fetch and convert.</param>
        /// <param name="p_Properties">Where the propeties are being fetched from</param>
        /// <param name="p_SerializationContext">Data used to resolve some specific properties.</param>
        /// <returns>The Sitecore field value or converted value.</returns>
        public object GetValueFromProperty(Type p_Type, SitecorePropertyAttribute p_SitecoreProperty, IDictionary<string, string> p_Properties, ISerializationContext p_SerializationContext)
        {
            Precondition.NotNull(p_Type, () => p_Type);
            Precondition.NotNull(p_SitecoreProperty, () => p_SitecoreProperty);
            Precondition.NotNull(p_Properties, () => p_Properties);

            var propertyValue = null as object;
            // A converter, when set, replaces the built-in conversion entirely, but the modifier
            // below still runs on its result.
            if (p_SitecoreProperty.PropertyConverter != null)
            {
                propertyValue = ApplyPropertyConverter(p_SitecoreProperty, p_Properties, p_SerializationContext);
            }
            else
            {
                var rawPropertyValue = GetRawPropertyValue(p_SitecoreProperty, p_Properties);
                propertyValue = ConvertRawProperty(p_Type, p_SitecoreProperty, rawPropertyValue);
            }

            return ApplyPropertyModifier(p_SitecoreProperty, propertyValue);
        }

        private object ApplyPropertyConverter(SitecorePropertyAttribute p_SitecoreProperty, IDictionary<string, string> p_Properties, ISerializationContext p_SerializationContext)
        {
            object value;
            // The checks run in this order, so a converter type fitting more than one interface is
            // used as composite first, then simple, then contextual. Only the composite form
            // receives the whole dictionary rather than one field's text.
            if (m_ReflectionFactory.CanCreateInstanceGeneric<ISitecoreCompositePropertyConverter>(p_SitecoreProperty.PropertyConverter))
            {
                value = m_ReflectionFactory.CreateInstanceGeneric<ISitecoreCompositePropertyConverter>(p_SitecoreProperty.PropertyConverter)
                    .Convert(p_Properties, p_SerializationContext);
            }
            else if (m_ReflectionFactory.CanCreateInstanceGeneric<ISitecorePropertyConverter>(p_SitecoreProperty.PropertyConverter))
            {
                var converter = m_ReflectionFactory.CreateInstanceGeneric<ISitecorePropertyConverter>(p_SitecoreProperty.PropertyConverter);
                var rawPropertyValue = GetRawPropertyValue(p_SitecoreProperty, p_Properties);
                value = converter.Convert(rawPropertyValue);
            }
            else if (m_ReflectionFactory.CanCreateInstanceGeneric<ISitecoreContextualPropertyConverter>(p_SitecoreProperty.PropertyConverter))
            {
                var converter = m_ReflectionFactory.CreateInstanceGeneric<ISitecoreContextualPropertyConverter>(p_SitecoreProperty.PropertyConverter);
                var rawPropertyValue = GetRawPropertyValue(p_SitecoreProperty, p_Properties);
                value = converter.Convert(rawPropertyValue, p_SerializationContext);
            }
            else
            {
                // Reached when the named type fits none of the three converter interfaces.
                throw new InvalidPropertyConverterException(p_SitecoreProperty.PropertyConverter);
            }

            return value;
        }

        private string GetRawPropertyValue(SitecorePropertyAttribute p_SitecorePropertyAttribute, IDictionary<string, string> p_Properties)
        {
            string value = "";
            // With the standard dictionary classes a missing name sets value to null, replacing
            // the empty string; ConvertRawProperty's own checks treat null and empty alike.
            p_Properties.TryGetValue(p_SitecorePropertyAttribute.PropertyName, out value);
            return value;
        }

        private dynamic ApplyPropertyModifier(SitecorePropertyAttribute p_SitecoreProperty, object p_PropertyValue)
        {
            Precondition.NotNull(p_SitecoreProperty, () => p_SitecoreProperty);

            if (p_SitecoreProperty.PropertyModifier != null)
            {
                // Needs a public parameterless constructor; a new modifier is built on each call.
                var propertyModifier = (ISitecorePropertyModifier)Activator.CreateInstance(p_SitecoreProperty.PropertyModifier);
                // The dynamic cast defers the choice of Modify overload to the runtime type of the
                // value.
                return propertyModifier.Modify((dynamic)p_PropertyValue);
            }

            return p_PropertyValue;
        }

        private object ConvertRawProperty(Type p_PropertyType, SitecorePropertyAttribute p_SitecoreProperty, string p_RawPropertyValue)
        {
            object propertyValue = null;

            if (m_SitecoreDataTypesPropertyReader.CanConvert(p_PropertyType))
            {
                propertyValue = m_SitecoreDataTypesPropertyReader.ConvertProperty(p_PropertyType, p_RawPropertyValue);
            }
            else if (IsEnumerableType(p_PropertyType))
            {
                // Arrays use their element type; otherwise assumes the first generic argument is
                // the element type, and a non-generic enumerable has none.
                var enumerableType = p_PropertyType.IsArray ? p_PropertyType.GetElementType() : p_PropertyType.GetGenericArguments()[0];
                if (string.IsNullOrEmpty(p_RawPropertyValue))
                {
                    // Empty input gives an empty array, while a filled value gives a List of the
                    // element type, or an array for array types.
                    propertyValue = Array.CreateInstance(enumerableType, 0);
                }
                else
                {
                    // For "a;b,,c" the empty entry between the commas is dropped, giving three
                    // items, each passed back through ConvertRawProperty with the element type.
                    var propertyValues = p_RawPropertyValue.Split(s_CharactersToSplitOn, StringSplitOptions.RemoveEmptyEntries);
                    propertyValue = SerializeArrayValue(enumerableType, p_SitecoreProperty, propertyValues);
                    if (p_PropertyType.IsArray)
                    {
                        // SerializeArrayValue always returns a List of the element type, so array
                        // targets need this copy into a correctly typed array.
                        var list = (IList)propertyValue;
                        var array = Array.CreateInstance(enumerableType, list.Count);
                        list.CopyTo(array, 0);
                        propertyValue = array;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(p_RawPropertyValue))
            {
                // Reached only for non-enumerable types the reader rejects; with empty or missing
                // text the value stays null instead.
                propertyValue = ConvertToType(p_RawPropertyValue, p_PropertyType);
            }

            return propertyValue;
        }

        private object ConvertToType(dynamic p_Value, Type p_Type)
        {
            // Convert.ChangeType(object, Type) formats with the current culture and throws
            // FormatException on unparsable text; only SerializeArrayValue catches that, so a bad
            // single value reaches the caller.
            return Convert.ChangeType(p_Value, p_Type);
        }

        private bool IsEnumerableType(Type p_Type)
        {
            // String is excluded because it implements IEnumerable over its characters and would
            // otherwise be split into items.
            return typeof(IEnumerable).IsAssignableFrom(p_Type) && p_Type != typeof(string);
        }

        private dynamic SerializeArrayValue(Type p_PropertyType, SitecorePropertyAttribute p_SitecoreProperty, string[] p_PropertyValues)
        {
            IList list = CreateListOfType(p_PropertyType);
            foreach (var propertyValue in p_PropertyValues)
            {
                try
                {
                    // An item failing with FormatException is logged and left out, so the result
                    // can hold fewer entries than the split produced; other exceptions still
                    // propagate.
                    var convertedPropertyValue = ConvertRawProperty(p_PropertyType, p_SitecoreProperty, propertyValue);
                    list.Add(convertedPropertyValue);
                }
                catch (FormatException)
                {
                    s_Logger.Warn(string.Format("Error while reading a Sitecore property: Could not convert '{0}' value to '{1}'. It will be ignored.",
                        propertyValue, p_PropertyType.Name));
                }
            }
            return list;
        }

        private IList CreateListOfType(Type p_ListType)
        {
            // A List<T> built by reflection lets the loop add boxed values through IList while the
            // collection keeps the element type.
            var listType = typeof(List<>).MakeGenericType(new[] { p_ListType });
            return (IList)Activator.CreateInstance(listType);
        }
    }
}
