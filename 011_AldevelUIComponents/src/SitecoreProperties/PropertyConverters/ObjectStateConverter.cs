/*
 * Deserializes an XML property value into TState through the injected state serializer. When
 * deserialization yields null it falls back to a new TState, so a successful call never returns
 * null.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.State;
using Aldevel.UI.Core.Helpers;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class ObjectStateConverter<TState> : ISitecorePropertyConverter where TState : class, new()
  {
    private readonly IStateSerializer m_Serializer;

    public ObjectStateConverter() : this(StaticServiceRegistrer.GetService<IStateSerializer>())
    {
    }

    internal ObjectStateConverter(IStateSerializer p_Serializer)
    {
      Precondition.NotNull(p_Serializer, () => p_Serializer);
      m_Serializer = p_Serializer;
    }

    public object Convert(string p_Property)
    {
      // Unlike the other converters, this one passes a null or empty property straight to the
      // serializer.
      var value = m_Serializer.DeserializeFromXmlString<TState>(p_Property);
      if (value == null) 
      {
        value = new TState();
      }

      return value;
    }
  }
}
