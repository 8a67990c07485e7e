/*
 * Works out the Sitecore type name of an index field from its name alone, and tests type names
 * against the date and numerical groups. FindFieldTypeByName tries its sources in a fixed order
 * and stops at the first non-empty answer: template fields in the database, then the metadata and
 * special field lists, then the index configuration, and finally the literal "string". The
 * configuration step in turn tries the external field map, then computed index fields, then the
 * per-field configuration's input type. Static lists and tables hold the type names; the only
 * instance state is the index configuration passed to the constructor.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.ComputedFields;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.AbstractLayer.FieldManagement
{
  public class FieldTypeResolver : IFieldTypeResolver
  {
    #region Properties
    private static readonly List<string> s_SitecoreNumericalFieldTypes = new List<string>
    {
      "Integer",
      "Number"
    };

    private static readonly List<string> s_SitecoreDateFieldTypes = new List<string>
    {
      "datetime",
      "date"
    };

    /// <summary>
    /// Maps a .NET input type to the Sitecore type name used by TryToFindFieldInConfiguration; any
    /// type not listed yields null.
    /// </summary>
    private static readonly Dictionary<Type, string> s_SystemFieldTypesToSitecoreFieldTypes = new Dictionary<Type, string>
    {
      { typeof(DateTime), "datetime" },
      { typeof(int), "Integer" },
      { typeof(long), "Integer" },
      { typeof(float), "Number" },
      { typeof(double), "Number" },
      { typeof(string), "string" },
    };

    #endregion
    #region Fields

    private readonly AldevelIndexConfiguration m_IndexConfiguration;
    #endregion

    #region Constructors

    public FieldTypeResolver(AldevelIndexConfiguration p_IndexConfiguration)
    {
      Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);

      m_IndexConfiguration = p_IndexConfiguration;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Case-insensitive match against the Sitecore date names only, so "DateTime" is true but
    /// "System.DateTime" is false; null or empty input fails the precondition.
    /// </summary>
    public bool IsDateType(string p_FieldType)
    {
      Precondition.NotEmpty(p_FieldType, () => p_FieldType);

      return s_SitecoreDateFieldTypes.Any(type => string.Equals(type, p_FieldType, StringComparison.OrdinalIgnoreCase));
    }

    public bool IsNumericalType(string p_FieldType)
    {
      Precondition.NotEmpty(p_FieldType, () => p_FieldType);

      return s_SitecoreNumericalFieldTypes.Any(type => string.Equals(type, p_FieldType, StringComparison.OrdinalIgnoreCase));
    }

    public string FindFieldTypeByName(IDatabaseWrapper p_Database, ITemplateManager p_TemplateManager, string p_FieldName)
    {
      Precondition.NotNull(p_Database, () => p_Database);
      // A null name is rejected, but an empty name skips every lookup and yields "string".
      Precondition.NotNull(p_FieldName, () => p_FieldName);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

      string fieldType = "";

      if (!string.IsNullOrEmpty(p_FieldName))
      {
        // An invalid database skips only the template search; the name-based sources still run.
        if (p_Database.IsDatabaseValid())
        {
          fieldType = TryToFindFieldInTemplates(p_Database, p_TemplateManager, p_FieldName);
        }

        if (string.IsNullOrEmpty(fieldType))
        {
          fieldType = TryToFindFieldInSitecoreSpecialFields(p_FieldName);
        }

        if (string.IsNullOrEmpty(fieldType))
        {
          fieldType = TryToFindFieldInConfiguration(p_FieldName);
        }
      }

      if (string.IsNullOrEmpty(fieldType))
      {
        fieldType = "string"; // Default the field type to string.
      }

      return fieldType;
    }

    private string TryToFindFieldInConfiguration(string p_FieldName)
    {
      string fieldType = "";

      // Null when the configured map is not an IAldevelFieldMap, which disables the first and last
      // steps below.
      IAldevelFieldMap fieldMap = m_IndexConfiguration.FieldMap as IAldevelFieldMap;
      if (fieldMap != null && fieldMap.IsExternalAldevelSpecificField(p_FieldName))
      {
        fieldType = fieldMap.GetExternalFieldTypeName(p_FieldName);
      }

      if (string.IsNullOrEmpty(fieldType))
      {
        IComputedIndexField computedIndexField =
          m_IndexConfiguration.DocumentOptions.ComputedIndexFields.FirstOrDefault(
            field => StringUtilities.EqualsIgnoreCase(p_FieldName, field.FieldName));

        if (computedIndexField != null)
        {
          // A matching computed field with no ReturnType still counts as found, with the type
          // "string".
          fieldType = computedIndexField.ReturnType ?? "string";
        }
      }

      if (string.IsNullOrEmpty(fieldType) && fieldMap != null)
      {
        FieldConfiguration aldevelFieldConfig = fieldMap.GetAldevelFieldConfiguration(p_FieldName);

        if (aldevelFieldConfig != null)
        {
          // On a miss, TryGetValue sets fieldType to null, which FindFieldTypeByName treats like
          // empty and turns into "string".
          s_SystemFieldTypesToSitecoreFieldTypes.TryGetValue(aldevelFieldConfig.InputType, out fieldType); 
        }
      }

      return fieldType;
    }

    private string TryToFindFieldInTemplates(IDatabaseWrapper p_Database, ITemplateManager p_TemplateManager,
                                             string p_FieldName)
    {
      string fieldType = "";
      // The first template in GetTemplates order that has a field of that name, compared
      // case-insensitively, decides the type.
      List<ITemplate> templates = p_TemplateManager.GetTemplates(p_Database).ToList();

      foreach (ITemplate template in templates)
      {
        foreach (ITemplateField field in template.GetFields(false))
        {
          if (StringUtilities.EqualsIgnoreCase(p_FieldName, field.Name))
          {
            fieldType = field.Type;
            break;
          }
        }

        if (!string.IsNullOrEmpty(fieldType))
        {
          // Needed because the inner break only leaves the field loop.
          break;
        }
      }

      return fieldType;
    }

    private string TryToFindFieldInSitecoreSpecialFields(string p_FieldName)
    {
      string fieldType = "";
      // Union yields the metadata fields before the special fields, so for a name present in both,
      // the metadata entry's OriginalFieldType wins.
      FieldInformation fieldInformation = MetadataNames.GetFieldsInformation().Union(SitecoreSpecialFields.GetFieldsInformation()).Where(
        fields => StringUtilities.EqualsIgnoreCase(fields.OriginalFieldName, p_FieldName)).FirstOrDefault();

      if (fieldInformation != null)
      {
        fieldType = fieldInformation.OriginalFieldType;
      }

      return fieldType;
    }
    #endregion
  }
}
