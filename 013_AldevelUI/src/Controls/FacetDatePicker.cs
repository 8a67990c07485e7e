/*
 * Fills the inherited facet drop-down with only those facet items whose Parameters name exactly
 * one field of a date type. The items are sorted by header, and the stored Value is selected
 * again. Sub-control creation, item conversion and change handling all come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetDatePicker : FacetPicker
    {
        protected override void LoadFacetList()
        {
            s_Logger.TraceEntering("LoadFacetList");

            IEnumerable<IItem> datetimeFacets = CurrentDatabase.
                SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").
                Where(IsDateField);

            var listItems = new List<Sitecore.Web.UI.HtmlControls.ListItem>(ConvertToListItems(datetimeFacets));

            GetFacetDropDownList().SetItems(listItems.OrderBy(item => item.Header).ToArray());

            GetFacetDropDownList().Value = Value;

            s_Logger.TraceExiting("LoadFacetList");
        }

        /// <summary>
        /// Returns false unless Parameters, split on commas with empty entries dropped, holds
        /// exactly one field name whose type is found and is a date type. For example,
        /// "Created,Updated" gives two names and so false, and a name whose type lookup returns
        /// null or empty also gives false.
        /// </summary>
        private bool IsDateField(IItem p_Item)
        {
            bool result = false;

            IEnumerable<string> fieldNames = p_Item.GetFieldValue("Parameters").
                Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (fieldNames.Count() == 1)
            {
                string fieldType = m_FieldHelper.FindFieldTypeByName(CurrentDatabase, fieldNames.First());

                if (!string.IsNullOrEmpty(fieldType))
                {
                    result = m_FieldHelper.IsFieldDateType(fieldType);
                }
            }

            return result;
        }
    }
}
