namespace Aldevel.UI.Components.SearchUiProperties
{
  /// <summary>
  /// Marks a model whose properties are written as the options of the front-end script.
  /// </summary>
  public interface IWritableModel
  {
  }
}
