/*
 * Exception for a type that was expected to be a property serializer; a null type shows as "null"
 * in the message.
 */
using Aldevel.Framework.Exceptions;
using System;

namespace Aldevel.UI.Components.SearchUiProperties.Exceptions
{
  public class InvalidPropertySerializerException : AldevelSearchProviderException
  {
    public InvalidPropertySerializerException(Type p_Type)
      : base(string.Format("Expected a property serializer type but instead found type \"{0}\".", p_Type != null ? p_Type.FullName : "null"))
    {
      // Nothing to do.
    }
  }
}
