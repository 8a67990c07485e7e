namespace Aldevel.UI.Components.SearchUiProperties
{
  /// <summary>
  ///   Compute the value of a search UI component property before it is sent to the client.<br />
  ///   Every possible property value converter should implement this interface.<br />
  /// </summary>
  /// <typeparam name="TModel">Type of the SearchUI component's model.</typeparam>
  public interface IPropertyValueComputer<in TModel>
  {
    /// <summary>
    /// Receives the property's current value plus the whole component model, so the result may
    /// depend on other properties of the same model.
    /// </summary>
    object Compute(object p_CurrentValue, TModel p_CurrentModel);
  }
}
