/*
 * Facet dropdown limited to facets whose single field is of a numerical type. The filtered items
 * are sorted by header, and the current Value is preselected. All other behaviour comes from
 * FacetPicker.
 */
using System.Collections.Generic;
using System.Linq;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls
{
  public class FacetNumericPicker : FacetPicker
  {
    /// <summary>
    /// Loads the list of facets that are tagged as Numerical.
    /// </summary>
    protected override void LoadFacetList()
    {
      s_Logger.TraceEntering("LoadFacetList");

      var numericalFacets = CurrentDatabase.SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").Where(IsNumericalField);
      var items = new List<ListItem>(ConvertToListItems(numericalFacets));

      GetFacetDropDownList().SetItems(items.OrderBy(item => item.Header).ToArray(), true);

      GetFacetDropDownList().Value = Value;

      s_Logger.TraceExiting("LoadFacetList");
    }

    private bool IsNumericalField(Framework.Items.IItem p_Item)
    {
      var isNumerical = false;
      // Empty entries are dropped, so "Price," counts as one name and qualifies if its field type
      // is numerical.
      var parameters = p_Item.GetFieldValue("Parameters").Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

      if (parameters.Count() == 1)
      {
        var fieldType = FieldHelper.FindFieldTypeByName(CurrentDatabase, parameters.First());
        // A field name whose type cannot be found leaves the result false.
        if (!string.IsNullOrEmpty(fieldType))
        {
          isNumerical = FieldHelper.IsFieldNumericalType(fieldType);
        }
      }

      return isNumerical;
    }
  }
}
