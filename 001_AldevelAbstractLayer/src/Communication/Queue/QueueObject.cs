namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Defines any types of commands that can be pushed to a queue.
  /// </summary>
  public enum QueueCommands
  {
    /// <summary>
    /// A CleanIndex command.
    /// </summary>
    CleanIndex = 0,
    /// <summary>
    /// A StartRebuild command.
    /// </summary>
    StartRebuild = 1,
    /// <summary>
    /// A SignalRebuildEnd command.
    /// </summary>
    SignalRebuildEnd = 2,
  }

  /// <summary>
  /// Defines the various objects that can be pushed to a queue.
  /// </summary>
  public enum QueueObjects
  {
    /// <summary>
    /// A command to execute.
    /// </summary>
    Command = 0,
    /// <summary>
    /// A document to index.
    /// </summary>
    Document = 1
  }
}
