namespace Aldevel.AbstractLayer.Communication.Queue.MessageDefinition
{
  /// <summary>
  /// Represents an action to be performed on CES: either INSERT or DELETE. 
  /// </summary>
  public enum DocumentAction
  {
    /// <summary>
    /// Represents the INSERT action.
    /// </summary>
    Add,
    /// <summary>
    /// Represents the DELETE action.
    /// </summary>
    Delete
  }
}
