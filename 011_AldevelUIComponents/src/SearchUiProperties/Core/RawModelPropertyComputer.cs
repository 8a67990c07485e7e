/*
 * Returns a property's value unchanged, or, when its attribute names a computer type, passes the
 * value and model through a fresh instance of that type.
 */
namespace Aldevel.UI.Components.SearchUiProperties.Core
{
  public class RawModelPropertyComputer : IRawModelPropertyComputer
  {
    public object GetValueForPropertyAndModel<TModel>(SearchUiPropertyAttribute p_SearchUiProperty, dynamic p_CurrentValue, TModel p_CurrentModel)
    {
      var computedValue = p_CurrentValue;

      if (p_SearchUiProperty.PropertyValueComputer != null)
      {
        // The named type needs a public parameterless constructor and must implement
        // IPropertyValueComputer for this exact TModel, or creation or the cast throws.
        var propertyValueComputer =
          (IPropertyValueComputer<TModel>)System.Activator.CreateInstance(p_SearchUiProperty.PropertyValueComputer);

        computedValue = propertyValueComputer.Compute(p_CurrentValue, p_CurrentModel);
      }

      return computedValue;
    }
  }
}
