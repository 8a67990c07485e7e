using System;

namespace Aldevel.AbstractLayer.Communication.Queue.MessageDefinition
{
  /// <summary>
  /// Represents the state of a member for anonymous user.
  /// </summary>
  [Serializable]
  public enum AnonymousUserState
  {
    /// <summary>
    /// Undefined means no explicit anonymous rule applies, which is separate from Allowed and
    /// Denied.
    /// </summary>
    Allowed,
    Denied,
    Undefined
  }
}
