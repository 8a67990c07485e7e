/*
 * Adapts a wrapped IAldevelFieldMap to the Sitecore field map interfaces. Each registration and
 * lookup call is checked with Precondition and then forwarded to the wrapped map, which holds all
 * field configuration state. Lookups that must return AbstractSearchFieldConfiguration take the
 * wrapped map's FieldConfiguration and convert it through AldevelFieldMapUtils. The visitor
 * overload of GetFieldConfiguration tries three lookups in a fixed order: by field, by type key,
 * then by CLR field type. It returns the first non-null result that the visitor accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Responsible for the compatibility between the AldevelFieldMap and SitecoreFieldMap
  /// </summary>
  public class AldevelFieldMap : IFieldMap, IFieldMapReaders, IAldevelFieldMap
  {
    /// <summary>
    /// The wrapped map that stores every registration. Each member of this class reads from it or
    /// writes to it, so this class keeps no field state of its own.
    /// </summary>
    private readonly IAldevelFieldMap m_AldevelFieldMap;
    /// <summary>
    /// Converts FieldConfiguration results into AbstractSearchFieldConfiguration and reads type
    /// names from configuration nodes. It is created per instance and is never supplied by the
    /// caller.
    /// </summary>
    private readonly AldevelFieldMapUtils m_FieldMapUtils;

    /// <inheritdoc />
    public IEnumerable<string> RankingIgnoredFields
    {
      get { return m_AldevelFieldMap.RankingIgnoredFields; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelFieldMap"/> class
    /// </summary>
    public AldevelFieldMap() : this(new AldevelFieldMapBase())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelFieldMap"/> class
    /// </summary>
    public AldevelFieldMap(IAldevelReflectionFactory p_ReflectionFactory)
      : this(new AldevelFieldMapBase(new AldevelSettings(new SettingsWrapper()), p_ReflectionFactory))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelFieldMap"/> class
    /// </summary>
    /// <param name="p_FieldMapBase">The IAldevelFieldMap instance that goes to work with this class when necessary.</param>
    public AldevelFieldMap(IAldevelFieldMap p_FieldMapBase)
    {
      // The wrapped map is required because every member dereferences it without further checks.
      Precondition.NotNull(p_FieldMapBase, () => p_FieldMapBase);
      m_AldevelFieldMap = p_FieldMapBase;
      m_FieldMapUtils = new AldevelFieldMapUtils();
    }


    #region IAldevelFieldMap implementation
    /// <inheritdoc />
    public void AddFieldByFieldName(string p_FieldName, Type p_SettingType, IDictionary<string, string> p_Attributes, XmlNode p_ConfigNode)
    {
      // Only the name and the node are checked here. p_SettingType and p_Attributes are passed on
      // exactly as given.
      Precondition.NotNull(p_FieldName, () => p_FieldName);
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);

      m_AldevelFieldMap.AddFieldByFieldName(p_FieldName, p_SettingType, p_Attributes, p_ConfigNode);
    }

    /// <inheritdoc />
    public void AddFieldByFieldName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.AddFieldByFieldName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void RemoveFieldByFieldName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.RemoveFieldByFieldName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void ReplaceFieldByFieldName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.ReplaceFieldByFieldName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void AddFieldByFieldTypeName(Type p_SettingType, IEnumerable<string> p_FieldTypeNames, IDictionary<string, string> p_Attributes, XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // Only the node is forwarded, and it goes to the wrapped map's node-only overload.
      // p_SettingType, p_FieldTypeNames and p_Attributes are not used by this method.
      m_AldevelFieldMap.AddFieldByFieldTypeName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void AddFieldByFieldTypeName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.AddFieldByFieldTypeName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void AddFieldByFieldTypeName(string p_TypeName, XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.AddFieldByFieldTypeName(p_TypeName, p_ConfigNode);
    }

    /// <inheritdoc />
    public void RemoveFieldByFieldTypeName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.RemoveFieldByFieldTypeName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void ReplaceFieldByFieldTypeName(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.ReplaceFieldByFieldTypeName(p_ConfigNode);
    }

    /// <inheritdoc />
    public void AddTypeMatch(string p_TypeName, Type p_SettingType, IDictionary<string, string> p_Attributes, XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // A type match is registered as a field type name through this class's own string overload.
      // The setting type and attributes are not passed along.
      AddFieldByFieldTypeName(p_TypeName, p_ConfigNode);
    }

    /// <inheritdoc />
    public void AddTypeMatch(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      // The type name is read out of the node itself, then registered the same way as the string
      // overload of AddTypeMatch.
      var typeName = m_FieldMapUtils.GetFullTypeNameFromConfigurationNode(p_ConfigNode);
      AddFieldByFieldTypeName(typeName, p_ConfigNode);
    }

    /// <inheritdoc />
    public AbstractSearchFieldConfiguration GetFieldConfiguration(IIndexableDataField p_Field, Func<AbstractSearchFieldConfiguration, bool> p_FieldVisitorFunc)
    {
      Precondition.NotNull(p_Field, () => p_Field);
      Precondition.NotNull(p_FieldVisitorFunc, () => p_FieldVisitorFunc);

      AbstractSearchFieldConfiguration retVal;

      // The || operators short-circuit, so a later lookup runs only when every earlier one failed.
      // A lookup fails when it returns null or when the visitor rejects its result. Each
      // ValidateFieldConfiguration call overwrites retVal, so only the configuration that passed
      // survives. Example: the name is non-empty and a configuration exists, but the visitor
      // returns false, so the method moves on. The type key is empty, so that lookup yields null
      // and fails. FieldType is set and the visitor accepts its configuration, which is then
      // returned.
      var validated =
        ValidateFieldConfiguration(GetFieldConfigurationByName(p_Field), p_FieldVisitorFunc, out retVal) ||
        ValidateFieldConfiguration(GetFieldConfigurationByTypeKey(p_Field), p_FieldVisitorFunc, out retVal) ||
        ValidateFieldConfiguration(GetFieldConfigurationByType(p_Field), p_FieldVisitorFunc, out retVal);

      // When all three attempts fail, the last ValidateFieldConfiguration call has already set
      // retVal to null. This branch returns null explicitly for that case.
      if (!validated)
      {
        return null;
      }

      return retVal;
    }

    /// <inheritdoc />
    public AbstractSearchFieldConfiguration GetFieldConfiguration(IIndexableDataField p_Field)
    {
      Precondition.NotNull(p_Field, () => p_Field);
      // The wrapped map resolves the field. The utils then wrap its FieldConfiguration in the
      // Sitecore configuration type.
      return m_FieldMapUtils.CreateAbstractSearchFieldConfiguration(m_AldevelFieldMap.GetAldevelFieldConfiguration(p_Field));
    }

    /// <inheritdoc />
    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfiguration(string p_FieldName)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      return m_AldevelFieldMap.GetAldevelFieldConfiguration(p_FieldName);
    }

    /// <inheritdoc />
    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfiguration(IIndexableDataField p_Field)
    {
      Precondition.NotNull(p_Field, () => p_Field);
      return m_AldevelFieldMap.GetAldevelFieldConfiguration(p_Field);
    }

    /// <inheritdoc />
    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfiguration(Type p_Type)
    {
      Precondition.NotNull(p_Type, () => p_Type);
      return m_AldevelFieldMap.GetAldevelFieldConfiguration(p_Type);
    }

    /// <inheritdoc />
    public Framework.Configuration.FieldConfiguration GetAldevelFieldConfigurationByFieldTypeName(string p_FieldTypeName)
    {
      Precondition.NotEmpty(p_FieldTypeName, () => p_FieldTypeName);
      return m_AldevelFieldMap.GetAldevelFieldConfigurationByFieldTypeName(p_FieldTypeName);
    }

    /// <inheritdoc />
    public string GetExternalFieldTypeName(string p_ExternalFieldName)
    {
      Precondition.NotEmpty(p_ExternalFieldName, () => p_ExternalFieldName);
      return m_AldevelFieldMap.GetExternalFieldTypeName(p_ExternalFieldName);
    }
    #endregion

    #region IFieldMapReaders implementation
    /// <inheritdoc />
    public AbstractSearchFieldConfiguration GetFieldConfiguration(Type p_Type)
    {
      Precondition.NotNull(p_Type, () => p_Type);
      // Resolution by CLR type is done by the wrapped map, followed by the same conversion to the
      // Sitecore configuration type.
      return m_FieldMapUtils.CreateAbstractSearchFieldConfiguration(m_AldevelFieldMap.GetAldevelFieldConfiguration(p_Type));
    }

    /// <inheritdoc />
    public AbstractSearchFieldConfiguration GetFieldConfiguration(string p_FieldName)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      // Same pattern as the type overload, but the key is a field name and must pass the NotEmpty
      // check first.
      return m_FieldMapUtils.CreateAbstractSearchFieldConfiguration(m_AldevelFieldMap.GetAldevelFieldConfiguration(p_FieldName));
    }

    /// <inheritdoc />
    public AbstractSearchFieldConfiguration GetFieldConfigurationByFieldTypeName(string p_FieldTypeName)
    {
      Precondition.NotEmpty(p_FieldTypeName, () => p_FieldTypeName);
      // GetFieldConfigurationByTypeKey calls this method first, before it falls back to resolving
      // a CLR type.
      return m_FieldMapUtils.CreateAbstractSearchFieldConfiguration(m_AldevelFieldMap.GetAldevelFieldConfigurationByFieldTypeName(p_FieldTypeName));
    }

    /// <inheritdoc />
    public void AddExternalField(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.AddExternalField(p_ConfigNode);
    }

    /// <inheritdoc />
    public void RemoveExternalField(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.RemoveExternalField(p_ConfigNode);
    }

    /// <inheritdoc />
    public void ReplaceExternalField(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);
      m_AldevelFieldMap.ReplaceExternalField(p_ConfigNode);
    }

    /// <inheritdoc />
    public IEnumerable<Framework.Configuration.FieldConfiguration> GetAllFieldsConfiguration()
    {
      // Takes no arguments, so there is nothing to check before the call is forwarded.
      return m_AldevelFieldMap.GetAllFieldsConfiguration();
    }

    /// <inheritdoc />
    public IEnumerable<ExternalFieldConfiguration> GetExternalFieldConfigurations()
    {
      return m_AldevelFieldMap.GetExternalFieldConfigurations();
    }

    /// <inheritdoc />
    public IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFieldConfigurations()
    {
      return m_AldevelFieldMap.GetNonTranslatedExternalFieldConfigurations();
    }

    /// <inheritdoc />
    public IEnumerable<SourceSpecificFieldConfiguration> GetSourceSpecificFieldConfigurations()
    {
      return m_AldevelFieldMap.GetSourceSpecificFieldConfigurations();
    }

    /// <inheritdoc />
    public bool IsSourceSpecificField(string p_FieldName)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      return m_AldevelFieldMap.IsSourceSpecificField(p_FieldName);
    }

    /// <inheritdoc />
    public bool IsExternalAldevelSpecificField(string p_FieldName)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      return m_AldevelFieldMap.IsExternalAldevelSpecificField(p_FieldName);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// An empty or null name skips the lookup and returns null, which lets GetFieldConfiguration
    /// fall through to the type key. A non-empty name passes the whole field, not just its name, to
    /// the field overload.
    /// </summary>
    private AbstractSearchFieldConfiguration GetFieldConfigurationByName(IIndexableDataField p_Field)
    {
      AbstractSearchFieldConfiguration retVal = null;

      if (!String.IsNullOrEmpty(p_Field.Name))
      {
        retVal = GetFieldConfiguration(p_Field);
      }
      return retVal;
    }

    /// <summary>
    /// Tries the type key first as a registered field type name, then as a CLR type name. It
    /// returns null when the key is empty or when neither lookup matches.
    /// </summary>
    private AbstractSearchFieldConfiguration GetFieldConfigurationByTypeKey(IIndexableDataField p_Field)
    {
      AbstractSearchFieldConfiguration retVal = null;

      if (!String.IsNullOrEmpty(p_Field.TypeKey))
      {
        // A match found here is final. A non-null result leaves type null below, so the CLR lookup
        // is skipped.
        retVal = GetFieldConfigurationByFieldTypeName(p_Field.TypeKey);

        // When no field type name matches, the type key is treated as a type name, and the last
        // argument makes the lookup case-insensitive. An unresolvable key yields null instead of
        // throwing, because throwOnError is false.
        var type = retVal == null ? Type.GetType(p_Field.TypeKey, false, true) : null;

        if (type != null)
        {
          // Example: the type key matches no field type name but names a type that Type.GetType
          // can load. The configuration is then looked up by that Type.
          retVal = GetFieldConfiguration(type);
        }
      }
      return retVal;
    }

    /// <summary>
    /// Third and last fallback. A field without a FieldType yields null, which makes
    /// GetFieldConfiguration return null when the earlier attempts also failed.
    /// </summary>
    private AbstractSearchFieldConfiguration GetFieldConfigurationByType(IIndexableDataField p_Field)
    {
      AbstractSearchFieldConfiguration retVal = null;

      if (p_Field.FieldType != null)
      {
        retVal = GetFieldConfiguration(p_Field.FieldType);
      }

      return retVal;
    }

    /// <summary>
    /// The out parameter is assigned on both paths, so callers can chain calls with ||. The result
    /// is true only for a non-null configuration that the visitor accepts.
    /// </summary>
    private bool ValidateFieldConfiguration(AbstractSearchFieldConfiguration fieldConfiguration,
      Func<AbstractSearchFieldConfiguration, bool> p_FieldVisitorFunc,
      out AbstractSearchFieldConfiguration p_ReturnedFieldConfiguration)
    {
      // The null check comes first, so the visitor is never invoked with null.
      if (fieldConfiguration != null && p_FieldVisitorFunc.Invoke(fieldConfiguration))
      {
        p_ReturnedFieldConfiguration = fieldConfiguration;
        return true;
      }

      p_ReturnedFieldConfiguration = null;
      return false;
    }
    #endregion
  }
}
