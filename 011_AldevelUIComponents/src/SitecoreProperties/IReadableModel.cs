namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  /// Marks a model whose properties are read from rendering parameters and items.
  /// </summary>
  public interface IReadableModel
  {
  }
}
