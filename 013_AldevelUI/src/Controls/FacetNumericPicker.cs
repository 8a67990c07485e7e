/*
 * Narrows the facet picker's dropdown to numeric facets, selecting facet items of one template and
 * keeping only those that pass IsNumericalField, sorted by name.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class FacetNumericPicker : FacetPicker
  {
    protected override void LoadFacetList()
    {
      s_Logger.TraceEntering("LoadFacetList");

      IEnumerable<IItem> numericFacets = CurrentDatabase.SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").Where(IsNumericalField);
      var listItems = new List<ListItem>(ConvertToListItems(numericFacets));
      GetFacetDropDownList().SetItems(listItems.OrderBy(item => item.Header).ToArray());
      GetFacetDropDownList().Value = Value;

      s_Logger.TraceExiting("LoadFacetList");
    }

    private bool IsNumericalField(IItem p_Item)
    {
      Boolean result = false;
      // For example "Price" yields one entry and is checked; "Price,Size" yields two and is
      // rejected; ",Price," still yields one because empty entries are removed.
      IEnumerable<string> fields = p_Item.GetFieldValue("Parameters").Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

      if (fields.Count() == 1)
      {
        string type = m_FieldHelper.FindFieldTypeByName(CurrentDatabase, fields.First());
        // When the helper finds no type for the field name, the facet is treated as non-numerical.
        if (!String.IsNullOrEmpty(type))
        {
          result = m_FieldHelper.IsFieldNumericalType(type);
        }
      }

      return result;
    }
  }
}
