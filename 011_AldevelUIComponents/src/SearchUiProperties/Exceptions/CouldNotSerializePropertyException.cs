/*
 * Exception for a property that failed to serialize, keeping the original error as its inner
 * exception.
 */
using Aldevel.Framework.Exceptions;
using System;
using System.Reflection;

namespace Aldevel.UI.Components.SearchUiProperties.Exceptions
{
  public class CouldNotSerializePropertyException : AldevelSearchProviderException
  {
    /// <summary>
    /// The message gives the property's name and declared type, the value, and the value's runtime
    /// type, or "null" when there is no value.
    /// </summary>
    public CouldNotSerializePropertyException(PropertyInfo p_PropertyInfo, object p_Value, Exception p_InnerException)
      : base(string.Format("Could not serialize property '{0}' of type {1} with value {2} of type {3}.", p_PropertyInfo.Name, p_PropertyInfo.PropertyType, p_Value, p_Value != null ? p_Value.GetType().ToString() : "null"), p_InnerException)
    {
      // Nothing to do.
    }
  }
}
