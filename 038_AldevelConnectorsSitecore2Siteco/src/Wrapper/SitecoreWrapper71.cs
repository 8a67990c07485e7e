/*
 * Converts the fields of a Sitecore item into ContentItemField records, as this class's override
 * of BaseSitecoreWrapper's FindItemFields. After both arguments are asserted non-null, all fields
 * are loaded and filtered by whether standard fields are wanted. Each kept field is mapped to a
 * content value according to its typed Sitecore field class and collected with its metadata.
 * Fields whose mapping yields null are logged at debug level and left out.
 */
using System;
using System.Collections.Generic;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;
using log4net;
using Sitecore;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Sites;
using Sitecore.Tasks;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Wrapper
{
    public class SitecoreWrapper71 : BaseSitecoreWrapper
    {
        #region Fields

        /// <summary>
        /// Shared by all instances; written to only when a field's mapped value is null.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(typeof(SitecoreWrapper71));

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the credential callback to the base class; this class adds no state of its own.
        /// </summary>
        public SitecoreWrapper71(GetCredentialDelegate p_GetCredentialDelegate) : base(p_GetCredentialDelegate)
        {
        }

        #endregion

        #region Methods

        protected override IEnumerable<ContentItemField> FindItemFields(SiteContext p_Site, Item p_SitecoreItem, bool p_IndexStandardFields)
        {
            SitecoreAssert.NotNull(p_Site);
            SitecoreAssert.NotNull(p_SitecoreItem);

            var resultFields = new List<ContentItemField>();

            //Read all fields
            p_SitecoreItem.Fields.ReadAll();

            foreach (Field fieldCurrent in p_SitecoreItem.Fields)
            {
                // A field is kept only if it has a definition, and either standard fields are
                // requested or its template is not the standard template and has base templates.
                // For example, with p_IndexStandardFields false, a field whose template has zero
                // base IDs is skipped.
                if (fieldCurrent.Definition != null
                    && (p_IndexStandardFields || (fieldCurrent.Definition.Template.ID != TemplateIDs.StandardTemplate
                    && fieldCurrent.Definition.Template.BaseIDs.Length > 0)))
                {
                    ContentField fieldValue = null;

                    // GetField returns a typed wrapper for the field's type, or null when none is
                    // found; null sends the field to the auto-detect branch below.
                    var fld = FieldTypeManager.GetField(fieldCurrent);
                    if (fld != null)
                    {
                        // The first matching type wins, so order matters. MultilistField derives
                        // from DelimitedField and must be tested first, or multilists would go to
                        // the delimited factory.
                        if (fld is CheckboxField)
                        {
                            var cb = (CheckboxField)fld;
                            fieldValue = new ContentSystemObjectField(cb.Checked);
                        }
                        else if (fld is DateField)
                        {
                            var dt = (DateField)fld;
                            fieldValue = new ContentSystemObjectField(dt.DateTime);
                        }
                        else if (fld is MultilistField)
                        {
                            fieldValue = ContentMultilistFieldFactory.FromField((MultilistField)fld, p_Site);
                        }
                        else if (fld is DelimitedField)
                        {
                            fieldValue = ContentDelimitedFieldFactory.FromField(((DelimitedField)fld), p_Site, fieldCurrent.Database);
                        }
                        else if (fld is HtmlField)
                        {
                            fieldValue = ContentCustomFieldFactory.FromField(fld);
                        }
                        else if (fld is TemplateFieldSourceField)
                        {
                            // Template-source, internal-link, layout, lock, property, renderer and
                            // schedule fields all go to the not-supported factory.
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld is InternalLinkField)
                        {
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld is LayoutField)
                        {
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld is LockField)
                        {
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld is GroupedDroplinkField)
                        {
                            // GroupedDroplinkField is handed to the same lookup factory as
                            // LookupField, cast to that type.
                            fieldValue = ContentLookupFieldFactory.FromField((LookupField)fld, p_Site);
                        }
                        else if (fld is LookupField)
                        {
                            fieldValue = ContentLookupFieldFactory.FromField((LookupField)fld, p_Site);
                        }
                        else if (fld is PropertyField)
                        {
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld is ReferenceField)
                        {
                            fieldValue = ContentReferenceFieldFactory.FromField((ReferenceField)fld, p_Site);
                        }
                        else if (fld is RendererField)
                        {
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld is TextField)
                        {
                            fieldValue = ContentCustomFieldFactory.FromField(fld);
                        }
                        else if (fld is GroupedDroplistField)
                        {
                            fieldValue = ContentCustomFieldFactory.FromField(fld);
                        }
                        else if (fld is ValueLookupField)
                        {
                            fieldValue = ContentCustomFieldFactory.FromField(fld);
                        }
                        else if (fld is FileField)
                        {
                            fieldValue = ContentFileFieldFactory.FromField((FileField)fld, p_Site);
                        }
                        else if (fld is ImageField)
                        {
                            // Fully qualified to select the image factory in the Fields._71
                            // namespace.
                            fieldValue = Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields._71.ContentImageFieldFactory.FromField(((ImageField)fld), p_Site);
                        }
                        else if (fld is LinkField)
                        {
                            fieldValue = ContentLinkFieldFactory.FromField(((LinkField)fld), p_Site);
                        }
                        else if (fld is XmlField)
                        {
                            fieldValue = ContentXmlFieldFactory.FromField(((XmlField)fld));
                        }
                        else if (fld is ScheduleField)
                        {
                            fieldValue = ContentNotSupportedFieldFactory.FromField(fld);
                        }
                        else if (fld != null)
                        {
                            fieldValue = ContentCustomFieldFactory.FromField(fld);
                        }
                    }
                    else
                    {
                        // With no typed wrapper, a field is wrapped as ContentUnknownField holding
                        // its raw value if its Type string is empty or the auto-detect factory
                        // cannot interpret it. IsNullOrEmpty short-circuits, so TryFromFieldValue
                        // is never called with an empty type.
                        if (string.IsNullOrEmpty(fieldCurrent.Type) || !ContentAutoDetectFieldFactory.TryFromFieldValue(fieldCurrent.Value, fieldCurrent.Type, p_Site, fieldCurrent.Database, out fieldValue))
                        {
                            fieldValue = new ContentUnknownField(fieldCurrent.Value);
                        }
                    }

                    // fieldValue is still null only if a factory returned null; such fields are
                    // dropped instead of being emitted with an empty value.
                    if (fieldValue != null)
                    {
                        // The field ID is stored in string form alongside the display name, key,
                        // name, title, mapped value, type and section.
                        var field = new ContentItemField(fieldCurrent.ID.ToString(),
                            fieldCurrent.DisplayName,
                            fieldCurrent.Key,
                            fieldCurrent.Name,
                            fieldCurrent.Title,
                            fieldValue,
                            fieldCurrent.Type,
                            fieldCurrent.Section);

                        resultFields.Add(field);
                    }
                    else
                    {
                        s_Logger.Debug(string.Format("Value is null for field {0} on item with id : {1}", fieldCurrent.DisplayName, p_SitecoreItem.ID));
                    }
                }
            }

            // An empty list, not null, is returned when no field passes the filter.
            return resultFields;
        }

        #endregion
    }
}
