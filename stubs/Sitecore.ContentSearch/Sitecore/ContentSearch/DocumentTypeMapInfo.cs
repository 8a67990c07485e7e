// Stand-in for the host's Sitecore.ContentSearch.DocumentTypeMapInfo: how a result type maps to index documents.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Sitecore.ContentSearch
{
    /// <summary>
    /// SetProperty writes the public property named by the member, ignoring case; SetIndexer writes
    /// through the first writable single-string indexer, keyed by field name. Both convert first:
    /// null or matching values pass through, Nullable is unwrapped, a string target gets ToString,
    /// List&lt;T&gt; is filled per element (a lone string gives one), strings try a static Parse,
    /// then a type converter, else Convert.ChangeType.
    /// </summary>
    public class DocumentTypeMapInfo
    {
        public DocumentTypeMapInfo(Type type)
        {
            Type = type;
        }

        public DocumentTypeMapInfo(Type type, AbstractFieldNameTranslator fieldNameTranslator, Linq.Parsing.IIndexValueFormatter valueFormatter, DocumentTypeMapCache cache) : this(type)
        {
            FieldNameTranslator = fieldNameTranslator;
            ValueFormatter = valueFormatter;
        }

        public AbstractFieldNameTranslator FieldNameTranslator { get; private set; }

        public Linq.Parsing.IIndexValueFormatter ValueFormatter { get; private set; }

        public Type Type { get; private set; }

        /// <summary>Sets the member of the result named so, converted to its type; a name that is no writable property is left alone.</summary>
        public virtual void SetProperty(object target, string memberName, string fieldName, object value)
        {
            PropertyInfo property = Type.GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null || !property.CanWrite || property.GetIndexParameters().Length > 0)
            {
                return;
            }
            property.SetValue(target, Convert(value, property.PropertyType));
        }

        /// <summary>Sets the field through the result type's string indexer, when it has one.</summary>
        public virtual void SetIndexer(object target, string memberName, string fieldName, object value)
        {
            PropertyInfo indexer = Type.GetProperties().FirstOrDefault(property => property.CanWrite && property.GetIndexParameters().Select(parameter => parameter.ParameterType).SequenceEqual(new[] { typeof(string) }));
            indexer?.SetValue(target, Convert(value, indexer.PropertyType), new object[] { fieldName });
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (targetType == typeof(string))
            {
                return value.ToString();
            }
            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                var list = (System.Collections.IList) Activator.CreateInstance(targetType);
                var values = value is string single ? new object[] { single } : ((System.Collections.IEnumerable) value).Cast<object>();
                foreach (object element in values)
                {
                    list.Add(Convert(element, targetType.GetGenericArguments()[0]));
                }
                return list;
            }
            MethodInfo parse = targetType.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (value is string parsed && parse != null && parse.ReturnType == targetType)
            {
                try
                {
                    return parse.Invoke(null, new object[] { parsed });
                }
                catch (TargetInvocationException e)
                {
                    // The caller sees the parser's own exception (such as a FormatException), not the reflection call's wrapper.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            var converter = TypeDescriptor.GetConverter(targetType);
            return value is string text && converter.CanConvertFrom(typeof(string))
                ? converter.ConvertFromInvariantString(text)
                : System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
