/*
 * Serialization contracts: plain and context-aware serializers turn a value into a string, and a
 * properties writer turns a writable model into a string dictionary under a serialization context.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.SearchUiProperties
{
  public interface IPropertySerializer
  {
    #region Methods

    string Serialize(object p_Value);

    #endregion Methods
  }

  public interface IContextualPropertySerializer
  {
    #region Methods

    string Serialize(object p_Value, Validation.ISerializationContext p_SerializationContext);

    #endregion Methods
  }

  public interface IPropertiesWriter
  {
    #region Methods

    IDictionary<string, string> Serialize<T>(T p_CurrentModel, Validation.ISerializationContext p_SerializationContext)
      where T : IWritableModel, new();

    #endregion Methods
  }
}
