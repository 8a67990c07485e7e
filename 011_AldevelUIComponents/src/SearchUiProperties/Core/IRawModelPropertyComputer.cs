namespace Aldevel.UI.Components.SearchUiProperties.Core
{
  /// <summary>
  ///   Compute the value of a search UI component property from its current value and the entire model of the component.<br />
  ///   Every possible raw model property converter should implement this interface.<br />
  /// </summary>
  public interface IRawModelPropertyComputer
  {
    /// <summary>
    /// Generic over the model type, so one implementation can serve every component model, with the
    /// property attribute telling it which property is being computed.
    /// </summary>
    object GetValueForPropertyAndModel<TModel>(SearchUiPropertyAttribute p_SearchUiProperty, object p_CurrentValue,
      TModel p_CurrentModel);
  }
}
