/*
 * Exception raised when a string value cannot be cast to a type; its message quotes the value and
 * the type's short name.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  public class InvalidSerializerCastException : AldevelSearchProviderException
  {
    public InvalidSerializerCastException(string p_Value, Type p_Type) : base("Value '" + p_Value + "' could not be cast to type '" + p_Type.Name + "'" )
    {
    }
  }
}
