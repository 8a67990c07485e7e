namespace Aldevel.AbstractLayer.Communication.Queue.MessageDefinition
{
  /// <summary>
  /// Represents a member's type.
  /// </summary>
  public enum MemberType
  {
    /// <summary>
    /// An unspecified member type that will be set to its default value.
    /// </summary>
    Unspecified,
    /// <summary>
    /// A group membership.
    /// </summary>
    Group,
    /// <summary>
    /// A user membership.
    /// </summary>
    User,
    /// <summary>
    /// A virtual group membership.
    /// </summary>
    VirtualGroup
  }
}
