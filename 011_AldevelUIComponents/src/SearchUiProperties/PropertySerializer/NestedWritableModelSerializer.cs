using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  /// <summary>
  /// Used to serialize the attribute of an IWritableModel, with the necessary underlying serializers.
  ///
  /// This class is an IWritableModel serializer, reversed to work on attributes. It will writes a container, with it's props, each being serialized with their correct serializer.
  /// </summary>
  public class NestedWritableModelSerializer<TWritableModel> : IContextualPropertySerializer where TWritableModel : class, IWritableModel, new()
  {
    #region private fields

    private readonly IPropertiesWriter m_PropertiesWriter;
    private readonly IJsonSerializer m_JsonSerializer;

    #endregion

    #region ctor

    /// <summary>
    /// The parameterless constructor resolves both dependencies from the static service fetcher, so
    /// the class can be created where only a new() constraint or reflection is available.
    /// </summary>
    public NestedWritableModelSerializer() : this(StaticComponentsServiceFetcher.GetService<IPropertiesWriter>(), StaticComponentsServiceFetcher.GetService<IJsonSerializer>())
    {
    }

    public NestedWritableModelSerializer(IPropertiesWriter p_PropertiesWriter, IJsonSerializer p_JsonSerializer)
    {
      Precondition.NotNull(p_PropertiesWriter, () => p_PropertiesWriter);
      Precondition.NotNull(p_JsonSerializer, () => p_JsonSerializer);

      m_PropertiesWriter = p_PropertiesWriter;
      m_JsonSerializer = p_JsonSerializer;
    }

    #endregion

    #region IContextualPropertySerializer Members

    /// <summary>
    /// Serializes the given property, as the TWritableModel.
    /// </summary>
    public string Serialize(object p_Value, ISerializationContext p_SerializationContext)
    {
      // A null value fails this type test too, so null is reported as "null" rather than passing
      // through as an empty result.
      if (p_Value is TWritableModel == false)
      {
        throw new InvalidSerializerCastException(p_Value != null ? p_Value.ToString() : "null", typeof(TWritableModel));
      }

      TWritableModel model = (TWritableModel)p_Value;
      // Each property of the nested model goes through the properties writer with the same
      // context, so nested values get their own serializers before being wrapped in one JSON
      // object.
      IDictionary<string, string> serializedProperties = SerializeModel(model, p_SerializationContext);
      return SerializeToJson(serializedProperties);
    }

    #endregion IContextualPropertySerializer Members

    #region private methods

    private IDictionary<string, string> SerializeModel(TWritableModel p_Model, ISerializationContext p_SerializationContext)
    {
      return m_PropertiesWriter.Serialize(p_Model, p_SerializationContext);
    }

    private string SerializeToJson(IDictionary<string, string> p_Values)
    {
      // A model that writes no properties yields an empty string instead of an empty JSON object,
      // matching the other serializers' "nothing to write" result.
      if (p_Values.Keys.Any() == false)
      {
        return "";
      }

      return m_JsonSerializer.Serialize(p_Values);
    }

    #endregion
  }
}
