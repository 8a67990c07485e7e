/*
 * Describes one index field by its source name, its source type string and the coarse FieldType
 * used elsewhere. Two case-insensitive tables drive the conversion: one is keyed by Sitecore field
 * type names, the other by .NET type names. Building from a type string maps it forward through
 * both tables. Building from a FieldType maps it back through the Sitecore table only, so
 * OriginalFieldType reflects whichever side the caller supplied.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;
using Sitecore.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.AbstractLayer.FieldManagement
{
  public class FieldInformation
  {
    #region Properties

    /// <summary>
    /// True for String and Text, and so for every type string that neither table recognises.
    /// </summary>
    public bool IsStringType => FieldType == FieldType.String || FieldType == FieldType.Text;
    public FieldType FieldType { get; private set; }

    public string OriginalFieldName { get; private set; }
    public string OriginalFieldType { get; private set; }
    /// <summary>
    /// The only publicly settable property; both constructors leave it null.
    /// </summary>
    public string TranslatedFieldName { get; set; }

    #endregion

    #region Fields

    private static readonly Dictionary<string, FieldType> s_SitecoreFieldTypesToAldevelFieldTypes = new Dictionary<string, FieldType>(StringComparer.OrdinalIgnoreCase)
  {
    { "datetime", FieldType.Date },
    { "date", FieldType.Date },
    { "Integer", FieldType.Numerical },
    { "Number", FieldType.Float },
  };

    /// <summary>
    /// Keys are full .NET type names such as "System.Int64"; the nullable DateTime key is
    /// "System.Nullable`1[System.DateTime]".
    /// </summary>
    private static readonly Dictionary<string, FieldType> s_SystemFieldTypesToAldevelFieldTypes = new Dictionary<string, FieldType>(StringComparer.OrdinalIgnoreCase)
  {
    { typeof(DateTime).ToString(), FieldType.Date },
    { typeof(DateTime?).ToString(), FieldType.Date },
    { typeof(int).ToString(), FieldType.Numerical },
    { typeof(long).ToString(), FieldType.Numerical },
    { typeof(float).ToString(), FieldType.Float },
    { typeof(double).ToString(), FieldType.Float },
  };
    #endregion

    #region Constructors

    public FieldInformation(string p_OriginalFieldName, string p_OriginalFieldType)
    {
      Precondition.NotEmpty(p_OriginalFieldName, () => p_OriginalFieldName);
      Precondition.NotNull(p_OriginalFieldType, () => p_OriginalFieldType);

      OriginalFieldName = p_OriginalFieldName;
      OriginalFieldType = p_OriginalFieldType;
      FieldType = ConvertOriginalFieldTypeToAldevelFieldType(p_OriginalFieldType);
    }

    public FieldInformation(string p_OriginalFieldName, FieldType p_FieldType)
    {
      Precondition.NotEmpty(p_OriginalFieldName, () => p_OriginalFieldName);
      Precondition.NotNull(p_FieldType, () => p_FieldType);

      OriginalFieldName = p_OriginalFieldName;
      FieldType = p_FieldType;
      OriginalFieldType = ConvertAldevelFieldTypeToSitecoreFieldType();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Lets an instance stand in wherever a field name string is expected, yielding
    /// OriginalFieldName.
    /// </summary>
    public static implicit operator string(FieldInformation p_FieldInfo)
    {
      return p_FieldInfo.OriginalFieldName;
    }

    private FieldType ConvertOriginalFieldTypeToAldevelFieldType(string p_OriginalFieldType)
    {

      FieldType fieldType;
      // Sitecore names are tried before .NET names. For example, "DATETIME" gives Date,
      // "System.Double" gives Float, and "multilist" matches neither and becomes String.
      if (!s_SitecoreFieldTypesToAldevelFieldTypes.TryGetValue(p_OriginalFieldType, out fieldType)
          && !s_SystemFieldTypesToAldevelFieldTypes.TryGetValue(p_OriginalFieldType, out fieldType))
      {
        fieldType = FieldType.String;
      }

      return fieldType;
    }

    private string ConvertAldevelFieldTypeToSitecoreFieldType()
    {
      // Takes the first Sitecore key whose value equals FieldType, so Float gives "Number" and
      // Numerical gives "Integer". String, Text and any type absent from the table fall through to
      // "string".
      string fieldType = s_SitecoreFieldTypesToAldevelFieldTypes
                           .Where(pair => pair.Value == FieldType)
                           .Select(pair => pair.Key)
                           .FirstOrDefault();

      if (!string.IsNullOrEmpty(fieldType))
      {
        return fieldType;
      }

      return "string";
    }
    #endregion
  }
}
