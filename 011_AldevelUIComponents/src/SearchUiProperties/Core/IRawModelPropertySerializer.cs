using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SearchUiProperties.Core
{
  /// <summary>
  ///   Transform the value of a search UI component property to the appropriate value that will be sent to the client.<br />
  ///   Every possible search UI properties converter should implement this interface.<br />
  /// </summary>
  public interface IRawModelPropertySerializer
  {
    /// <summary>
    /// Returns the text sent to the client for this property; warnings go through the serialization
    /// context's logger.
    /// </summary>
    string SerializeValueFromProperty(SearchUiPropertyAttribute p_SearchUiProperty, object p_CurrentValue,
      ISerializationContext p_SerializationContext);
  }
}
