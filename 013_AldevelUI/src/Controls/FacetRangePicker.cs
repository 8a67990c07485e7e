/*
 * Fills the inherited facet drop-down with facet items whose Parameters name exactly one field of
 * a numeric or date type. These are sorted by header, with the stored Value selected again.
 * Everything else is inherited from the base control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetRangePicker : FacetPicker
    {
        protected override void LoadFacetList()
        {
            s_Logger.TraceEntering("LoadFacetList");

            IEnumerable<IItem> datetimeFacets = CurrentDatabase.
                SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").
                Where(IsNumericOrDate);
                

            var listItems = new List<Sitecore.Web.UI.HtmlControls.ListItem>(ConvertToListItems(datetimeFacets));

            GetFacetDropDownList().SetItems(listItems.OrderBy(item => item.Header).ToArray());

            GetFacetDropDownList().Value = Value;

            s_Logger.TraceExiting("LoadFacetList");
        }

        /// <summary>
        /// Returns true only when Parameters, split on commas with empty entries dropped, holds
        /// exactly one field name whose type is found and is numeric or a date type. Zero names,
        /// several names or an unresolved type all give false.
        /// </summary>
        private bool IsNumericOrDate(IItem p_Item)
        {
            bool result = false;

            IEnumerable<string> fieldNames = p_Item.GetFieldValue("Parameters").
                Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (fieldNames.Count() == 1)
            {
                string fieldType = m_FieldHelper.FindFieldTypeByName(CurrentDatabase, fieldNames.First());

                if (!string.IsNullOrEmpty(fieldType))
                {
                    result = m_FieldHelper.IsFieldNumericalType(fieldType) || m_FieldHelper.IsFieldDateType(fieldType);
                }
            }

            return result;
        }
    }
}
