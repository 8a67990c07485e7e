/*
 * Turns the properties of a model that carry SearchUiPropertyAttribute into a dictionary of string
 * keys and string values. Serialize asks the attributes fetcher for the marked properties of T.
 * For each one it opens a child serialization context and fills the dictionary through
 * SetPropertyInDictionary. There, the property's raw value goes through the value computer and
 * then the serializer. The key is rewritten from camel or Pascal case into lower-case hyphenated
 * form, may get the "sc-" prefix, and a "prebind-" entry can be added beside it.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.SearchUiProperties.Core;
using Aldevel.UI.Components.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sitecore.ContentSearch.Utilities;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.SearchUiProperties
{
	public class PropertiesWriter : IPropertiesWriter
	{
		public const string ALDEVEL_FOR_SITECORE_ATTRIBUTE_PREFIX = "sc-";

		public const string PREBIND_PREFIX = "prebind-";

		private readonly ICustomAttributesFetcher m_CustomAttributesFetcher;

		private readonly IRawModelPropertyComputer m_RawModelPropertyComputer;

		private readonly IRawModelPropertySerializer m_RawModelPropertySerializer;

		public PropertiesWriter() : this(StaticComponentsServiceFetcher.GetService<ICustomAttributesFetcher>(),
		                                 StaticComponentsServiceFetcher.GetService<IRawModelPropertyComputer>(),
		                                 StaticComponentsServiceFetcher.GetService<IRawModelPropertySerializer>()) { }

		public PropertiesWriter(ICustomAttributesFetcher p_CustomAttributesFetcher,
		                        IRawModelPropertyComputer p_RawModelPropertyComputer,
		                        IRawModelPropertySerializer p_RawModelPropertySerializer)
		{
			// The dependencies are checked at construction so that Serialize can call them without
			// null checks.
			Precondition.NotNull(p_CustomAttributesFetcher, () => p_CustomAttributesFetcher);
			Precondition.NotNull(p_RawModelPropertyComputer, () => p_RawModelPropertyComputer);
			Precondition.NotNull(p_RawModelPropertySerializer, () => p_RawModelPropertySerializer);

			m_CustomAttributesFetcher   = p_CustomAttributesFetcher;
			m_RawModelPropertyComputer  = p_RawModelPropertyComputer;
			m_RawModelPropertySerializer = p_RawModelPropertySerializer;
		}
    
		/// <summary>
		/// Returns a fresh dictionary on each call. Properties that fail are left out of it, and
		/// the other properties are still processed.
		/// </summary>
		public IDictionary<string, string> Serialize<T>(T p_CurrentModel, ISerializationContext p_SerializationContext) where T : IWritableModel, new()
		{
		  IDictionary<string, string> properties = new Dictionary<string, string>();
		 
			m_CustomAttributesFetcher.GetPropertiesWithCustomAttribute<SearchUiPropertyAttribute>(typeof(T)).ForEach(propertyInfo =>
		  {
		    // Each property gets its own child context, named after the property, which is
		    // disposed when that property is done.
		    using (var context = p_SerializationContext.CreateChildContext(propertyInfo.PropertyName))
		    {
		      try
		      {
			      SetPropertyInDictionary(propertyInfo, properties, p_CurrentModel, context);
		      }
		      catch (Exception exception)
		      {
		        // Catching here keeps one failing property from aborting the whole model. The
		        // failure is only logged through the child context.
		        context.Logger.Warn(string.Format("Error when serializing the property \"{0}\".", propertyInfo.PropertyName), exception);
		      }

		    }
		  });

	  return properties;
		}

		private string EscapeQuotes(string p_Value)
    {
      return p_Value.Replace("'", "'");
    }

		private string GetPropertyKey(PropertyWithCustomAttribute<SearchUiPropertyAttribute> p_PropertyWithAttribute)
		{
			// A null PropertyKey falls back to the property name. A non-null key, even an empty
			// one, is used as given.
			return p_PropertyWithAttribute.CustomAttribute.PropertyKey ?? p_PropertyWithAttribute.PropertyName;
		}

		private void SetPropertyInDictionary<T>(PropertyWithCustomAttribute<SearchUiPropertyAttribute> p_PropertyWithAttribute, IDictionary<string,string> p_Dictionary,
         T p_CurrentModel, ISerializationContext p_SerializationContext) where T: IWritableModel, new()
    {
        PropertyInfo property = p_PropertyWithAttribute.CurrentProperty;

        // The value computer receives the attribute, the raw getter value and the whole model, so
        // it can derive a value from other model state.
        dynamic value = m_RawModelPropertyComputer.GetValueForPropertyAndModel(p_PropertyWithAttribute.CustomAttribute, property.GetValue(p_CurrentModel), p_CurrentModel);

				string propertyValue;
				// A value is output only when it is non-null and serializes to a non-empty string.
				// An empty serialized string counts the same as no value.
				bool outputValue = TrySerializePropertyValue(value, p_PropertyWithAttribute, p_SerializationContext, out propertyValue) && !string.IsNullOrEmpty(propertyValue);

	      bool addPrebindAttribute = ShouldOutputPrebindValue(p_PropertyWithAttribute.CustomAttribute, outputValue);

				// When neither a value nor a prebind entry is produced, the property adds no key
				// at all.
				if (outputValue || addPrebindAttribute)
        {
	        string propertyKey = ToPropertyKeyFormat(GetPropertyKey(p_PropertyWithAttribute));
          if (p_PropertyWithAttribute.CustomAttribute.Prefix)
          {
	          propertyKey = ALDEVEL_FOR_SITECORE_ATTRIBUTE_PREFIX + propertyKey;
          }
          
          if (addPrebindAttribute)
          {
	          // The prebind key is built from the already prefixed key. For example "resultCount"
	          // with Prefix set gives "prebind-sc-result-count".
	          p_Dictionary[PREBIND_PREFIX + propertyKey] = p_PropertyWithAttribute.CustomAttribute.Prebind;
          }
          if (outputValue)
          {
		      // The indexer overwrites existing entries, so a later property that maps to the same
		      // key replaces the earlier value.
		      p_Dictionary[propertyKey] = EscapeQuotes(propertyValue);
					}
        }
    }

    private bool TrySerializePropertyValue(dynamic p_PropertyValue, PropertyWithCustomAttribute<SearchUiPropertyAttribute> p_PropertyWithAttribute,
      ISerializationContext p_SerializationContext, out string p_SerializedValue)
    {
			bool valueSerialized = false;
			// Starting from an empty string means callers see "" rather than null when the value
			// is null.
			p_SerializedValue = "";

      if (p_PropertyValue != null)
      {
        p_SerializedValue = m_RawModelPropertySerializer.SerializeValueFromProperty(p_PropertyWithAttribute.CustomAttribute, p_PropertyValue, p_SerializationContext);
				valueSerialized = true;
      }

			return valueSerialized;
    }

		private bool ShouldOutputPrebindValue(SearchUiPropertyAttribute p_SearchUiPropertyAttribute, bool p_ShouldOutputValue)
		{
			// Prebind needs a non-empty Prebind text. It is emitted with a value, or without one
			// only when AddPrebindWhenEmpty is set. For example, with Prebind "x", an empty value
			// and AddPrebindWhenEmpty false, nothing is written.
			return !string.IsNullOrEmpty(
        p_SearchUiPropertyAttribute.Prebind) && (p_ShouldOutputValue || p_SearchUiPropertyAttribute.AddPrebindWhenEmpty);
		}

		private string ToPropertyKeyFormat(string p_Input)
		{
			return string.Concat(p_Input.Select(UpperCaseToHyphen));
		}

		private string UpperCaseToHyphen(char p_Letter, int p_Index)
		{
			// Every character is lower-cased, and an upper-case letter after the first position
			// gets a leading hyphen. For example "ResultCount" becomes "result-count" and "URL"
			// becomes "u-r-l".
			if (p_Index <= 0 || !char.IsUpper(p_Letter))
			{
				return char.ToLowerInvariant(p_Letter).ToString();
			}
			return "-" + char.ToLowerInvariant(p_Letter);
		}
	}
}
