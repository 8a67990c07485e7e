/*
 * Contract turning a set of items into custom range values, either as dates using the supplied
 * date format or as numbers.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Aldevel.UI.Components.ModelProperties.Facets;

namespace Aldevel.UI.Components.Helpers
{
  public interface ICustomRangeResolver
  {
    #region Methods

    IEnumerable<CustomRangeValue> GetCustomDateRangeValues(IEnumerable<IItem> p_Items, string p_DateFormat);
    IEnumerable<CustomRangeValue> GetCustomNumericRangeValues(IEnumerable<IItem> p_Items);

    #endregion Methods
  }
}
