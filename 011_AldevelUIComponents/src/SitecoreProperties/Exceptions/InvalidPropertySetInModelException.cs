/*
 * Signals a failed assignment of a value to a model property. The message names the property, its
 * declared type, the value and the value's runtime type, writing "null" when the value is missing.
 */
using Aldevel.Framework.Exceptions;
using System.Reflection;

namespace Aldevel.UI.Components.SitecoreProperties.Exceptions
{
    public class InvalidPropertySetInModelException : AldevelSearchProviderException
    {
        public InvalidPropertySetInModelException(PropertyInfo p_PropertyInfo, object p_Value)
            : base(string.Format("Could not set property '{0}' " +
                "of type {1} " +
                "with value {2} of type {3}.",
                p_PropertyInfo.Name,
                p_PropertyInfo.PropertyType,
                p_Value ?? "null",
                p_Value == null ? "null" : p_Value.GetType().ToString()))
        {
        }
    }
}
