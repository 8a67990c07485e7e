/*
 * Turns a search index's field information into a template field model. It decides whether the
 * field has a configuration and whether the index's document options make it mandatory. The field
 * configurations (system fields excluded) and the mandatory-name set are each built on the first
 * conversion. They are then reused for every later call on the same instance, which is bound to
 * one index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal class ToTemplateFieldBaseModelConverter : IToTemplateFieldBaseModelConverter
  {
    private readonly ISearchIndex m_SearchIndex;
    private readonly IFieldsHandlerUtility m_FieldsHandlerUtility;
    private readonly ISpecialFieldInformationProvider m_SpecialFieldInformationProvider;

    /// <summary>
    /// Lazy with the default mode builds each value once, even when several threads convert at the
    /// same time.
    /// </summary>
    private readonly Lazy<IList<FieldConfig>> m_FieldConfigs;
    private readonly Lazy<HashSet<string>> m_MandatoryFields;

    public ToTemplateFieldBaseModelConverter(ISearchIndex p_SearchIndex, IFieldsHandlerUtility p_FieldsHandlerUtility, ISpecialFieldInformationProvider p_SpecialFieldInformationProvider)
    {
      Precondition.NotNull(() => p_SearchIndex);
      Precondition.NotNull(() => p_FieldsHandlerUtility);
      Precondition.NotNull(() => p_SpecialFieldInformationProvider);

      m_SearchIndex = p_SearchIndex;
      m_FieldsHandlerUtility = p_FieldsHandlerUtility;
      m_SpecialFieldInformationProvider = p_SpecialFieldInformationProvider;

      m_FieldConfigs = new Lazy<IList<FieldConfig>>(() => m_FieldsHandlerUtility.GetCompleteFieldConfigs().Where(IsNotAldevelSystemField).ToList());
      m_MandatoryFields = new Lazy<HashSet<string>>(() => ComputeMandatoryFields(m_SearchIndex));
    }

    public TemplateFieldBaseModel ConvertFieldInformation(FieldInformation p_Field)
    {
      Precondition.NotNull(() => p_Field);
      // The first configuration whose SitecoreFieldName matches OriginalFieldName under
      // EqualsIgnoreCase wins when several match.
      FieldConfig fieldConfig = m_FieldConfigs.Value.FirstOrDefault(
        config => config.SitecoreFieldName.EqualsIgnoreCase(p_Field.OriginalFieldName));
      bool configuredField = fieldConfig != null;
      if (!configuredField)
      {
        // An unconfigured field gets a configuration derived from its own information, so the
        // mandatory check and the model conversion always receive a configuration.
        fieldConfig = m_FieldsHandlerUtility.CreateFieldConfigFromFieldInformation(p_Field);
      }
      bool isMandatory = IsFieldMandatory(fieldConfig);

      // The flags are built as follows: a configured, non-mandatory field gets (true, false); an
      // unconfigured mandatory field gets (true, true); an unconfigured, non-mandatory field gets
      // (false, false).
      return fieldConfig.ToTemplateFieldBaseModel(new[] { m_SearchIndex.Name }, isMandatory || configuredField, isMandatory);
    }

    private bool IsNotAldevelSystemField(FieldConfig p_FieldConfig)
    {
      return !p_FieldConfig.IsAldevelSystemField;
    }

    private bool IsFieldMandatory(FieldConfig p_FieldConfig)
    {
      return m_MandatoryFields.Value.Contains(p_FieldConfig.SitecoreFieldName);
    }

    private HashSet<string> ComputeMandatoryFields(ISearchIndex p_SearchIndex)
    {
      IDocumentBuilderOptions documentOptions = p_SearchIndex.Configuration.DocumentOptions;

      // OrdinalIgnoreCase means "Title" and "title" count as the same mandatory name.
      return new HashSet<string>(
        m_SpecialFieldInformationProvider.GetMandatoryFieldsInformation(documentOptions).Select(field => field.OriginalFieldName),
        StringComparer.OrdinalIgnoreCase);
    }
  }
}
