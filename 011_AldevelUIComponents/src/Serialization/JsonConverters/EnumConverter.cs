/*
 * Turns a boxed TEnum into a two-entry dictionary holding the lowercased enum name and its integer
 * value. For example, a member DarkRed with value 2 becomes {"name": "darkred", "value": 2}.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.UI.Components.Serialization.JsonConverters
{
    public class EnumConverter<TEnum> : IJavaScriptWriterTypeConverter where TEnum : struct
    {
        internal const string NAME_FIELD = "name";
        internal const string VALUE_FIELD = "value";

        public IEnumerable<Type> SupportedTypes
        {
            get
            {
                return new[] { typeof(TEnum) };
            }
        }

        public IDictionary<string, object> Serialize(object p_Instance)
        {
            // The unboxing cast requires p_Instance to be a boxed TEnum.
            var enumValue = (TEnum) p_Instance;
            return new Dictionary<string, object> { { NAME_FIELD, ConvertToString(enumValue) }, { VALUE_FIELD, Convert.ToInt32(enumValue) } };
        }

        protected virtual string ConvertToString(TEnum p_EnumValue)
        {
            var enumAsString = Enum.GetName(typeof(TEnum), p_EnumValue);
            // A value with no named member, such as an undefined cast, gets a null name, while its
            // number is still written.
            if (string.IsNullOrEmpty(enumAsString))
            {
                return null;
            }
            return enumAsString.ToLowerInvariant();
        }
    }
}
