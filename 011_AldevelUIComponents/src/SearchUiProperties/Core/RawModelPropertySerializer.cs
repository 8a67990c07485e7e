/*
 * Converts a property value to a string for a search UI attribute. A serializer type configured on
 * the attribute takes precedence and is created through the reflection factory. Otherwise booleans
 * become lowercase, non-string enumerables are serialized element by element through the same
 * entry point and joined with commas, and other values use ToString. A null attribute yields null,
 * as does a null value when no serializer is configured.
 */
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.SearchUiProperties.Exceptions;
using Aldevel.UI.Components.Validation;
using System;
using System.Linq;

namespace Aldevel.UI.Components.SearchUiProperties.Core
{
  public class RawModelPropertySerializer : IRawModelPropertySerializer
  {
    private readonly IAldevelReflectionFactory m_ReflectionFactory;
    public const string DEFAULT_ARRAY_SEPARATOR = ",";

    public RawModelPropertySerializer(IAldevelReflectionFactory p_ReflectionFactory)
    {
      Precondition.NotNull(p_ReflectionFactory, () => p_ReflectionFactory);

      m_ReflectionFactory = p_ReflectionFactory;
    }

    public string SerializeValueFromProperty(SearchUiPropertyAttribute p_SearchUiProperty, Object p_CurrentValue, ISerializationContext p_SerializationContext)
    {
      string returnValue = null;

      if (p_SearchUiProperty != null)
      {
        if (p_SearchUiProperty.PropertySerializer != null)
        {
          returnValue = this.ApplyPropertySerializer(p_SearchUiProperty, p_CurrentValue, p_SerializationContext);
        }
        else if (p_CurrentValue is bool)
        {
          // bool.ToString gives "True" or "False", so this yields "true" or "false".
          returnValue = p_CurrentValue.ToString().ToLowerInvariant();
        }
        else if (this.IsObjectEnumerable(p_CurrentValue))
        {
          // Each element goes back through SerializeValueFromProperty with the same attribute, so
          // nested enumerables recurse. Null elements come back as null, which string.Join writes
          // as empty text, so [1, null, 3] becomes "1,,3".
          IEnumerable<string> serializedValues = this.SerializeArrayValue(p_SearchUiProperty, (IEnumerable) p_CurrentValue, p_SerializationContext);
          returnValue = string.Join(DEFAULT_ARRAY_SEPARATOR, serializedValues);
        }
        else if(p_CurrentValue != null)
        {
          returnValue = p_CurrentValue.ToString();
        }
      }

      return returnValue;
    }

    private bool IsObjectEnumerable(object p_Value)
    {
      // Strings are excluded because they implement IEnumerable and would otherwise be split into
      // characters.
      return p_Value is IEnumerable && !(p_Value is string);
    }

    private IEnumerable<string> SerializeArrayValue(SearchUiPropertyAttribute p_SearchUiPropertyAttribute, IEnumerable p_Value, ISerializationContext p_SerializationContext)
    {
      foreach (object op_LoopValue in p_Value)
      {
        // The iterator is lazy, so elements are serialized only when string.Join enumerates the
        // result.
        yield return this.SerializeValueFromProperty(p_SearchUiPropertyAttribute, op_LoopValue, p_SerializationContext);
      }
    }

    private string ApplyPropertySerializer(SearchUiPropertyAttribute p_SitecoreProperty, Object p_CurrentValue, ISerializationContext p_SerializationContext)
    {
      string returnValue;

      // The contextual interface is checked first, so a type implementing both interfaces receives
      // the serialization context.
      if (m_ReflectionFactory.CanCreateInstanceGeneric<IContextualPropertySerializer>(p_SitecoreProperty.PropertySerializer))
      {
        IContextualPropertySerializer propertySerializer = m_ReflectionFactory.CreateInstanceGeneric<IContextualPropertySerializer>(p_SitecoreProperty.PropertySerializer);

        returnValue = propertySerializer.Serialize(p_CurrentValue, p_SerializationContext);
      }
      else if (m_ReflectionFactory.CanCreateInstanceGeneric<IPropertySerializer>(p_SitecoreProperty.PropertySerializer))
      {
        IPropertySerializer propertySerializer = m_ReflectionFactory.CreateInstanceGeneric<IPropertySerializer>(p_SitecoreProperty.PropertySerializer);

        returnValue = propertySerializer.Serialize(p_CurrentValue);
      }
      else
      {
        // Reached when the configured type implements neither serializer interface.
        throw new InvalidPropertySerializerException(p_SitecoreProperty.PropertySerializer);
      }

      return returnValue;
    }
  }
}
