namespace Aldevel.Service.Api.Framework.Models
{
  /// <summary>
  /// Answer of an action that returns no data: it is only built once the action succeeded.
  /// </summary>
  public class DefaultActionResponse
  {
    public bool Success { get; set; } = true;
  }
}
