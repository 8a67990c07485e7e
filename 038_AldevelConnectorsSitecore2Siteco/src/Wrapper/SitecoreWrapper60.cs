using System;
using System.Collections.Generic;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;
using log4net;
using Sitecore.Data.Items;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Wrapper
{
  public class SitecoreWrapper60 : BaseSitecoreWrapper
  {
    private static readonly ILog s_Logger = LogManager.GetLogger(typeof (SitecoreWrapper60));

    public SitecoreWrapper60(GetCredentialDelegate p_GetCredentialDelegate)
      : base(p_GetCredentialDelegate)
    {
    }

    protected override IEnumerable<ContentItemField> FindItemFields(Sitecore.Sites.SiteContext p_Site, Item p_SitecoreItem, bool p_IndexStandardFields)
    {
#if (DEBUG)
      SitecoreAssert.NotNull(p_Site);
      SitecoreAssert.NotNull(p_SitecoreItem);
#endif

      var l_Fields = new List<ContentItemField>();

      p_SitecoreItem.Fields.ReadAll();
      foreach (Sitecore.Data.Fields.Field l_Field in p_SitecoreItem.Fields)
      {
        if (null != l_Field.Definition && (p_IndexStandardFields || (l_Field.Definition.Template.ID != Sitecore.TemplateIDs.StandardTemplate && l_Field.Definition.Template.BaseIDs.Length != 0)))
        {
          ContentField l_NewContentField = null;

          Sitecore.Data.Fields.CustomField r_Field = Sitecore.Data.Fields.FieldTypeManager.GetField(l_Field);

          if (null != r_Field)
          {
            if (r_Field is Sitecore.Data.Fields.CheckboxField)
            {
              l_NewContentField = new ContentSystemObjectField(((Sitecore.Data.Fields.CheckboxField)r_Field).Checked);
            }
            else if (r_Field is Sitecore.Data.Fields.DateField)
            {
              l_NewContentField = new ContentSystemObjectField(((Sitecore.Data.Fields.DateField)r_Field).DateTime);
            }
            else if (r_Field is Sitecore.Data.Fields.MultilistField)
            {
              l_NewContentField = ContentMultilistFieldFactory.FromField((Sitecore.Data.Fields.MultilistField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.DelimitedField)
            {
              l_NewContentField = ContentDelimitedFieldFactory.FromField((Sitecore.Data.Fields.DelimitedField)r_Field, p_Site, l_Field.Database);
            }
            else if (r_Field is Sitecore.Data.Fields.HtmlField)
            {
              l_NewContentField = ContentCustomFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.TemplateFieldSourceField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if(r_Field is Sitecore.Data.Fields.InternalLinkField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.LayoutField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.LockField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.GroupedDroplinkField)
            {
              l_NewContentField = ContentLookupFieldFactory.FromField((Sitecore.Data.Fields.LookupField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.LookupField)
            {
              l_NewContentField = ContentLookupFieldFactory.FromField((Sitecore.Data.Fields.LookupField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.MediaPath)
            {
              l_NewContentField = ContentMediaPathFieldFactory.FromField((Sitecore.Data.Fields.MediaPath)r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.PropertyField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.ReferenceField)
            {
              l_NewContentField = ContentReferenceFieldFactory.FromField((Sitecore.Data.Fields.ReferenceField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.RendererField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.TextField)
            {
              l_NewContentField = ContentCustomFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.GroupedDroplistField)
            {
              l_NewContentField = ContentCustomFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.ValueLookupField)
            {
              l_NewContentField = ContentCustomFieldFactory.FromField(r_Field);
            }
            else if (r_Field is Sitecore.Data.Fields.FileField)
            {
              l_NewContentField = ContentFileFieldFactory.FromField((Sitecore.Data.Fields.FileField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.ImageField)
            {
              l_NewContentField = ContentImageFieldFactory.FromField((Sitecore.Data.Fields.ImageField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.LinkField)
            {
              l_NewContentField = ContentLinkFieldFactory.FromField((Sitecore.Data.Fields.LinkField)r_Field, p_Site);
            }
            else if (r_Field is Sitecore.Data.Fields.XmlField)
            {
              l_NewContentField = ContentXmlFieldFactory.FromField((Sitecore.Data.Fields.XmlField)r_Field);
            }
            else if (r_Field is Sitecore.Tasks.ScheduleField)
            {
              l_NewContentField = ContentNotSupportedFieldFactory.FromField(r_Field);
            }
            else if (r_Field != null)
            {
              l_NewContentField = ContentCustomFieldFactory.FromField(r_Field);
            }
          }
          else if (string.IsNullOrEmpty(l_Field.Type) || ContentAutoDetectFieldFactory.TryFromFieldValue(l_Field.Value, l_Field.Type, p_Site, l_Field.Database, out l_NewContentField) == false)
          {
            l_NewContentField = new ContentUnknownField(l_Field.Value);
          }

          if (l_NewContentField != null)
          {
            var l_NewContentItemField = new ContentItemField(l_Field.ID.ToString(), 
              l_Field.DisplayName, 
              l_Field.Key, 
              l_Field.Name, 
              l_Field.Title, 
              l_NewContentField, 
              l_Field.Type, 
              l_Field.Section);

            l_Fields.Add(l_NewContentItemField);
          }
          else
          {
            s_Logger.Debug(string.Format("Value is null for field {0} on item with id : {1}", l_Field.DisplayName, p_SitecoreItem.ID));
          }
        }
      }

      return l_Fields;
    }
  }
}
