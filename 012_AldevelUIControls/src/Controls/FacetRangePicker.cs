/*
 * Facet dropdown limited to facets whose single field is numerical or date typed, so both kinds
 * appear together. The filtered items are sorted by header, and the current Value is preselected.
 * All other behaviour comes from FacetPicker.
 */
using System.Collections.Generic;
using System.Linq;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls
{
  public class FacetRangePicker : FacetPicker
  {
    /// <summary>
    /// Loads the list of facets whose field is of a numerical or date type.
    /// </summary>
    protected override void LoadFacetList()
    {
      s_Logger.TraceEntering("LoadFacetList");

      var numericalOrDateFacets = CurrentDatabase.SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").Where(IsNumericOrDate);
      var items = new List<ListItem>(ConvertToListItems(numericalOrDateFacets));

      GetFacetDropDownList().SetItems(items.OrderBy(item => item.Header).ToArray(), true);

      GetFacetDropDownList().Value = Value;

      s_Logger.TraceExiting("LoadFacetList");
    }

    private bool IsNumericOrDate(Framework.Items.IItem p_Item)
    {
      var isNumericOrDate = false;
      // A facet qualifies only if Parameters holds exactly one comma-separated field name. For
      // example, "a,b" gives two entries and an empty value gives none, so both are excluded.
      var parameters = p_Item.GetFieldValue("Parameters").Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

      if (parameters.Count() == 1)
      {
        var fieldType = FieldHelper.FindFieldTypeByName(CurrentDatabase, parameters.First());
        // A field name whose type cannot be found leaves the result false, unlike the base class's
        // IsString.
        if (!string.IsNullOrEmpty(fieldType))
        {
          isNumericOrDate = FieldHelper.IsFieldNumericalType(fieldType) || FieldHelper.IsFieldDateType(fieldType);
        }
      }

      return isNumericOrDate;
    }
  }
}
