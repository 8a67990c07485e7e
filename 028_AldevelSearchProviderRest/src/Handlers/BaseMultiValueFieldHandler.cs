using System;
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Rest.Handlers
{
    /// <summary>
    /// Base class containing common code for all multivalue field handlers.
    /// </summary>
    public abstract class BaseMultiValueFieldHandler : IMultiValueFieldHandler
    {
        #region Fields
        /// <summary>
        /// On-premise version of index store our multivalue fields as a string with a separator, and our Cloud version store
        /// them as a JSON array. This character represent the separator and is used to parse the array into an object array
        /// when creating a document on the on-premise version.
        /// </summary>
        protected const char MULTI_VALUE_FIELD_SEPARATOR = ';';
        #endregion

        #region Methods
        public abstract void SetMultiValueFieldValue(string p_FieldName, object[] p_NewValues, IDictionary<string, object> p_FieldsDictionary);

        public object[] GetMultiValueFieldValue(string p_FieldName, IDictionary<string, object> p_FieldsDictionary)
        {
            Precondition.NotNull(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_FieldsDictionary, () => p_FieldsDictionary);

            object fieldValue;
            if (p_FieldsDictionary.TryGetValue(p_FieldName, out fieldValue))
            {
                // if the value was a string, it means it is the on-premise version.
                if (fieldValue is string)
                {
                    // A string value is split on ';', so "a;b" gives two values and an empty
                    // string gives one empty value; a value containing ';' cannot be kept whole.
                    fieldValue = fieldValue.ToString().Split(MULTI_VALUE_FIELD_SEPARATOR);
                }
                else if (!fieldValue.GetType().IsArray)
                {
                    throw new NotSupportedException(String.Format("Can't parse the value of the field \"{0}\" into an array because it is not an array nor a string.", p_FieldName));
                }
            }
            else
            {
                throw new ArgumentException(String.Format("The field \"{0}\" doesn't exist.", p_FieldName));
            }
            // Arrays whose element type is not object, such as string[] from a typed source, may
            // come back as null from this cast rather than throwing.
            return fieldValue as object[];
        }
        #endregion
    }
}
