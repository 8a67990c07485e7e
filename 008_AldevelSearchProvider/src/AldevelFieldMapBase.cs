/*
 * Keeps three independent, case-insensitive maps of field configurations built from XML config
 * nodes: one by field name, one by type name, and one for external fields. The type-name map holds
 * both host field type names and .NET full type names. Add methods keep the first entry for a key,
 * Replace methods overwrite, and Remove methods delete, one entry per name listed in the node's
 * attribute. Lookups for an indexable field try its name, then its TypeKey, then the full name of
 * its FieldType, so a by-name entry always wins. The settings are read only as the fallback of
 * IsSourceSpecificField.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;
using Sitecore.Xml;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// The field configurations of an index, as its field map's config lists them: by field name
  /// (fieldName="a|b"), by host field type name (fieldTypeName="date|datetime"), by .NET type, and the
  /// external fields. Each attribute of a node sets the FieldConfiguration property of the same name;
  /// a "type" attribute picks a FieldConfiguration subclass.
  /// </summary>
  public class AldevelFieldMapBase : IAldevelFieldMap
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAldevelSettings m_Settings;
    private readonly IAldevelReflectionFactory m_ReflectionFactory;
    /// <summary>
    /// Keys are the names split from fieldName attributes; case is ignored, so "Title" and "title"
    /// share one entry and the key keeps the case it was first stored with.
    /// </summary>
    private readonly Dictionary<string, Framework.Configuration.FieldConfiguration> m_FieldsByName = new Dictionary<string, Framework.Configuration.FieldConfiguration>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Host field type names and .NET full type names share this one key space.
    /// </summary>
    private readonly Dictionary<string, Framework.Configuration.FieldConfiguration> m_FieldsByTypeName = new Dictionary<string, Framework.Configuration.FieldConfiguration>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Kept apart from m_FieldsByName, so a name may appear in both;
    /// GetNonTranslatedExternalFieldConfigurations relies on that overlap.
    /// </summary>
    private readonly Dictionary<string, ExternalFieldConfiguration> m_ExternalFields = new Dictionary<string, ExternalFieldConfiguration>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Builds concrete settings and a reflection factory; the other constructor lets callers pass
    /// their own.
    /// </summary>
    public AldevelFieldMapBase() : this(new AldevelSettings(new SettingsWrapper()), new AldevelReflectionFactory())
    {
    }

    public AldevelFieldMapBase(IAldevelSettings p_Settings, IAldevelReflectionFactory p_ReflectionFactory)
    {
      Precondition.NotNull(p_Settings, () => p_Settings);
      Precondition.NotNull(p_ReflectionFactory, () => p_ReflectionFactory);

      m_Settings = p_Settings;
      m_ReflectionFactory = p_ReflectionFactory;
    }

    /// <summary>
    /// The fields configured with useForRanking="false".
    /// </summary>
    public IEnumerable<string> RankingIgnoredFields
    {
      // Returns a list copy, so later changes to the map do not alter a result already handed out.
      get { return m_FieldsByName.Where(pair => pair.Value.UseForRanking == false).Select(pair => pair.Key).ToList(); }
    }

    public void AddFieldByFieldName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // For fieldName="title | body", "title" and "body" each get their own configuration object.
      // The configuration is built before AddIfAbsent runs, so it is created, and any conversion
      // error is raised, even when the name is already present and the new object is dropped.
      SplitNames(p_ConfigNode, "fieldName").ForEach(name => AddIfAbsent(m_FieldsByName, name, CreateFieldConfiguration(p_ConfigNode, name)));
    }

    /// <summary>
    /// Unlike the XML overload, the name is not split on '|'. ReturnType set by an attribute is
    /// replaced only when p_FieldType is non-null.
    /// </summary>
    public void AddFieldByFieldName(string p_FieldName, Type p_FieldType, IDictionary<string, string> p_Attributes, XmlNode p_ConfigNode)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);

      Framework.Configuration.FieldConfiguration configuration = CreateFieldConfiguration(p_ConfigNode, p_FieldName);
      configuration.ReturnType = p_FieldType ?? configuration.ReturnType;
      AddIfAbsent(m_FieldsByName, p_FieldName, configuration);
    }

    public void RemoveFieldByFieldName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // Removing a name that is not present does nothing.
      SplitNames(p_ConfigNode, "fieldName").ForEach(name => m_FieldsByName.Remove(name));
    }

    public void ReplaceFieldByFieldName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // Assigning through the indexer adds or overwrites, so Replace works whether or not the name
      // already exists.
      SplitNames(p_ConfigNode, "fieldName").ForEach(name => m_FieldsByName[name] = CreateFieldConfiguration(p_ConfigNode, name));
    }

    public void AddFieldByFieldTypeName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // Passing null as the name leaves FieldName as the attribute loop set it, since only the
      // "fieldName" attribute is skipped there.
      SplitNames(p_ConfigNode, "fieldTypeName").ForEach(typeName => AddIfAbsent(m_FieldsByTypeName, typeName, CreateFieldConfiguration(p_ConfigNode, null)));
    }

    /// <summary>
    /// Maps a .NET type (by its full name) to the configuration of the node.
    /// </summary>
    public void AddFieldByFieldTypeName(string p_TypeName, XmlNode p_ConfigNode)
    {
      Precondition.NotEmpty(p_TypeName, () => p_TypeName);
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // The whole string is the key; nothing is split on '|'.
      AddIfAbsent(m_FieldsByTypeName, p_TypeName, CreateFieldConfiguration(p_ConfigNode, null));
    }

    public void RemoveFieldByFieldTypeName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      SplitNames(p_ConfigNode, "fieldTypeName").ForEach(typeName => m_FieldsByTypeName.Remove(typeName));
    }

    public void ReplaceFieldByFieldTypeName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      SplitNames(p_ConfigNode, "fieldTypeName").ForEach(typeName => m_FieldsByTypeName[typeName] = CreateFieldConfiguration(p_ConfigNode, null));
    }

    public void AddExternalField(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      SplitNames(p_ConfigNode, "fieldName").ForEach(name => AddIfAbsent(m_ExternalFields, name, CreateExternalField(p_ConfigNode, name)));
    }

    public void RemoveExternalField(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      SplitNames(p_ConfigNode, "fieldName").ForEach(name => m_ExternalFields.Remove(name));
    }

    public void ReplaceExternalField(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      SplitNames(p_ConfigNode, "fieldName").ForEach(name => m_ExternalFields[name] = CreateExternalField(p_ConfigNode, name));
    }

    public IEnumerable<Framework.Configuration.FieldConfiguration> GetAllFieldsConfiguration()
    {
      // Only by-name entries are returned; type-name entries are not.
      return m_FieldsByName.Values.ToList();
    }

    public IEnumerable<ExternalFieldConfiguration> GetExternalFieldConfigurations()
    {
      return m_ExternalFields.Values.ToList();
    }

    /// <summary>
    /// The external fields whose names are used as they are: those also configured as Aldevel fields by name are translated.
    /// </summary>
    public IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFieldConfigurations()
    {
      // Because ContainsKey uses the map's ignore-case comparer, an external "author" is excluded
      // when "Author" is configured by name.
      return m_ExternalFields.Values.Where(field => !m_FieldsByName.ContainsKey(field.FieldName)).ToList();
    }

    public IEnumerable<SourceSpecificFieldConfiguration> GetSourceSpecificFieldConfigurations()
    {
      // Each result carries only the key as FieldName.
      return m_FieldsByName.Where(pair => pair.Value.IsSourceSpecific).Select(pair => new SourceSpecificFieldConfiguration { FieldName = pair.Key }).ToList();
    }

    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfiguration(string p_FieldName)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      return Find(m_FieldsByName, p_FieldName);
    }

    /// <summary>
    /// By the field's name, else its host field type, else its .NET type.
    /// </summary>
    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfiguration(IIndexableDataField p_Field)
    {
      Precondition.NotNull(p_Field, () => p_Field);
      // Example: a field "Created" with TypeKey "datetime" and FieldType System.DateTime gets no
      // by-name entry, then uses the "datetime" entry if one exists, else the "System.DateTime"
      // entry, else null.
      return Find(m_FieldsByName, p_Field.Name)
             ?? Find(m_FieldsByTypeName, p_Field.TypeKey)
             ?? (p_Field.FieldType == null ? null : GetAldevelFieldConfiguration(p_Field.FieldType));
    }

    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfiguration(Type p_Type)
    {
      Precondition.NotNull(p_Type, () => p_Type);
      // FullName is null for generic type parameters; Find then returns null.
      return Find(m_FieldsByTypeName, p_Type.FullName);
    }

    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfigurationByFieldTypeName(string p_FieldTypeName)
    {
      // No precondition here: a null name returns null.
      return Find(m_FieldsByTypeName, p_FieldTypeName);
    }

    public string GetExternalFieldTypeName(string p_ExternalFieldName)
    {
      ExternalFieldConfiguration field;
      // A null or unknown name gives null rather than an exception.
      return p_ExternalFieldName != null && m_ExternalFields.TryGetValue(p_ExternalFieldName, out field) ? field.FieldTypeName : null;
    }

    public bool IsSourceSpecificField(string p_FieldName)
    {
      Framework.Configuration.FieldConfiguration configuration = Find(m_FieldsByName, p_FieldName);
      // The setting is used only when no by-name entry exists; an entry decides even when its
      // IsSourceSpecific is false.
      return configuration != null ? configuration.IsSourceSpecific : m_Settings.IndexingPreferSourceSpecificFields;
    }

    public bool IsExternalAldevelSpecificField(string p_FieldName)
    {
      // Only the external map counts; by-name entries do not make a field external.
      return p_FieldName != null && m_ExternalFields.ContainsKey(p_FieldName);
    }

    private Framework.Configuration.FieldConfiguration CreateFieldConfiguration(XmlNode p_ConfigNode, string p_FieldName)
    {
      // The reflected instance is cast, so a "type" naming a class that is not a
      // FieldConfiguration throws InvalidCastException.
      string typeName = XmlUtil.GetAttribute("type", p_ConfigNode);
      Framework.Configuration.FieldConfiguration configuration = string.IsNullOrEmpty(typeName)
        ? new Framework.Configuration.FieldConfiguration()
        : (Framework.Configuration.FieldConfiguration) m_ReflectionFactory.CreateInstance(typeName);

      // Only the exact names "type" and "fieldName" are skipped; every other attribute,
      // fieldTypeName included, goes through the property lookup.
      foreach (XmlAttribute attribute in p_ConfigNode.Attributes.Cast<XmlAttribute>().Where(attribute => attribute.Name != "type" && attribute.Name != "fieldName"))
      {
        // The lookup is on FieldConfiguration itself, not on the subclass chosen by "type", so
        // only its public properties match. IgnoreCase lets "returnType" set ReturnType.
        PropertyInfo property = typeof(Framework.Configuration.FieldConfiguration).GetProperty(attribute.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        if (property == null || !property.CanWrite)
        {
          // An unmatched or read-only attribute is only logged at debug level, not treated as an
          // error.
          s_Logger.Debug("The attribute \"{0}\" of a field map entry sets nothing.", attribute.Name);
          continue;
        }
        // Conversion failures propagate to the caller and stop the whole configuration load.
        property.SetValue(configuration, ConvertAttribute(attribute.Value, property.PropertyType));
      }
      // Set after the loop, so the name passed in wins over anything an attribute set.
      configuration.FieldName = p_FieldName ?? configuration.FieldName;
      return configuration;
    }

    private object ConvertAttribute(string p_Value, Type p_Type)
    {
      if (p_Type == typeof(Type))
      {
        // throwOnError is true, so a type name that cannot be resolved throws instead of yielding
        // null.
        return Type.GetType(p_Value, true);
      }
      if (p_Type == typeof(TypeConverter))
      {
        // A TypeConverter-typed property gets an instance created from the attribute value read as
        // a type name.
        return m_ReflectionFactory.CreateInstance(p_Value);
      }
      // Nullable types are unwrapped so that bool? uses the bool converter. The invariant culture
      // makes "1.5" parse as 1.5 for a double whatever the server culture.
      Type type = Nullable.GetUnderlyingType(p_Type) ?? p_Type;
      return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(p_Value);
    }

    private static ExternalFieldConfiguration CreateExternalField(XmlNode p_ConfigNode, string p_FieldName)
    {
      bool shouldEscape;
      // A missing or unparsable shouldEscape gives false; bool.TryParse ignores case, so "True"
      // and "true" both give true.
      return new ExternalFieldConfiguration
      {
        FieldName = p_FieldName,
        FieldTypeName = XmlUtil.GetAttribute("fieldTypeName", p_ConfigNode),
        ShouldEscape = bool.TryParse(XmlUtil.GetAttribute("shouldEscape", p_ConfigNode), out shouldEscape) && shouldEscape
      };
    }

    private static List<string> SplitNames(XmlNode p_ConfigNode, string p_AttributeName)
    {
      // Example: "date| datetime ||" gives ["date", "datetime"]. A null or empty attribute gives
      // an empty list, so the caller changes nothing.
      return (XmlUtil.GetAttribute(p_AttributeName, p_ConfigNode) ?? "").Split('|').Select(name => name.Trim()).Where(name => name.Length > 0).ToList();
    }

    private static void AddIfAbsent<T>(IDictionary<string, T> p_Map, string p_Key, T p_Value)
    {
      // The first registration wins, and a later one for the same key in any case is ignored
      // silently.
      if (!p_Map.ContainsKey(p_Key))
      {
        p_Map.Add(p_Key, p_Value);
      }
    }

    private static T Find<T>(IDictionary<string, T> p_Map, string p_Key) where T : class
    {
      T value;
      // The null check avoids the ArgumentNullException that Dictionary.TryGetValue throws for a
      // null key.
      return p_Key != null && p_Map.TryGetValue(p_Key, out value) ? value : null;
    }
  }
}
