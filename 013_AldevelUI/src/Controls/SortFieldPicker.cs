/*
 * Narrows the inherited template and field picker to sortable fields. Templates are kept only if
 * they contain at least one sortable field. Fields are kept only if their Aldevel type is date,
 * number, string or extended string. The custom "Configured Fields" entry lists the fields that
 * the index's Aldevel field map marks as sortable. The index configuration is fetched again from
 * the search index on each use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Templates;
using Aldevel.UI.Helpers;
using Sitecore.Data.Items;
using Sitecore.Security.Accounts;
using Aldevel.Analytics;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SortFieldPicker : TemplateFieldPicker
  {
    private readonly ISitecoreHelper m_SitecoreHelper;

    protected override string CustomTemplateCaption
    {
      get { return Labels["Configured Fields"]; }
    }

    public SortFieldPicker()
    {
      m_SitecoreHelper = new SitecoreHelper();
    }

    protected override Sitecore.Web.UI.HtmlControls.ListItem[] GetTemplateItems()
    {
      List<Sitecore.Web.UI.HtmlControls.ListItem> sortableEntries = new List<Sitecore.Web.UI.HtmlControls.ListItem>(base.GetTemplateItems());
      // The template checks run as the index configuration's Sitecore user until the switcher is
      // disposed.
      using (new UserSwitcher(GetIndexConfiguration().SitecoreUsername, true))
      {
        // Iterating backwards keeps RemoveAt from shifting entries that have not been checked yet.
        for (int i = sortableEntries.Count - 1; i >= 0; i--)
        {
          if (!HasSortableFields(sortableEntries[i].Value))
          {
            sortableEntries.RemoveAt(i);
          }
        }
      }

      return sortableEntries.ToArray();
    }

    protected override Sitecore.Web.UI.HtmlControls.ListItem[] GetFieldItemsForCustomTemplate()
    {
      return GetSortableConfiguredFields().Select(name => new Sitecore.Web.UI.HtmlControls.ListItem
      {
        Header = name,
        Value = name
      }).ToArray();
    }

    protected override Sitecore.Web.UI.HtmlControls.ListItem[] GetFieldItemsForTemplate(string p_TemplateId)
    {
      // Fields come from the base picker and are filtered in place by type.
      List<Sitecore.Web.UI.HtmlControls.ListItem> sortableEntries = new List<Sitecore.Web.UI.HtmlControls.ListItem>(base.GetFieldItemsForTemplate(p_TemplateId));
      for (int i = sortableEntries.Count - 1; i >= 0; i--)
      {
        // Confirm that the field is sortable
        if (!IsSortableField(sortableEntries[i].Value))
        {
          sortableEntries.RemoveAt(i);
        }
      }

      return sortableEntries.ToArray();
    }

    private bool HasSortableFields(string p_TemplateId)
    {
      bool hasSortableFields = false;

      // The custom entry has no real template, so its sortability comes from the configured field
      // map instead.
      if (p_TemplateId == CUSTOM_TEMPLATE_VALUE)
      {
        hasSortableFields = GetSortableConfiguredFields().Any();
      }
      else
      {
        ITemplateManager templateManaer = new TemplateManagerWrapper();
        ITemplate template = templateManaer.GetTemplate(p_TemplateId, CurrentDatabase);

        foreach (ITemplateField field in template.GetFields(false))
        {
          // Stops at the first sortable field, since one is enough to keep the template.
          if (IsSortableField(field.ID))
          {
            hasSortableFields = true;
            break;
          }
        }
      }

      return hasSortableFields;
    }

    private bool IsSortableField(string p_FieldId)
    {
      FieldType fieldType = SitecoreUtilities.GetAldevelFieldType(CurrentDatabase, p_FieldId);
      // Only these four Aldevel field types count as sortable; every other type is removed.
      return fieldType == FieldType.FieldType_Date
        || fieldType == FieldType.FieldType_Number
        || fieldType == FieldType.FieldType_String
        || fieldType == FieldType.FieldType_ExtendedString;
    }

    private AldevelIndexConfiguration GetIndexConfiguration()
    {
      // Yields null if the index configuration is not an AldevelIndexConfiguration; callers
      // dereference the result directly.
      return m_SitecoreHelper.GetSearchIndex().Configuration as AldevelIndexConfiguration;
    }

    private IEnumerable<string> GetSortableConfiguredFields()
    {
      IEnumerable<string> result = Enumerable.Empty<string>();

      // If the index does not use a Aldevel field map, no configured field counts as sortable.
      IAldevelFieldMap fieldMap = GetIndexConfiguration().FieldMap as IAldevelFieldMap;
      if (fieldMap != null)
      {
        // Lazily filters the field map's configuration to the entries marked sortable and yields
        // their names.
        result = fieldMap.GetAllFieldsConfiguration().Where(field => field.IsSortable).Select(field => field.FieldName);
      }

      return result;
    }
  }
}
