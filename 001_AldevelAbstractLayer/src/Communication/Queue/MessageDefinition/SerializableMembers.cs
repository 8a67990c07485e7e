/*
 * Models a tree of named members for serialized permissions. SerializableMember carries a name,
 * member type, security type, extra key/value info and its own nested SerializableMembers.
 * SerializableMembers wraps a list of members, with adding, counting and a breadth-first search
 * that descends through members flagged IsGroup. SerializableSecurityType is a named security type
 * with a shared Sitecore instance.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Communication.Queue.MessageDefinition
{
  public class SerializableMember
  {
    /// <summary>
    /// Type, security type and name are checked before assignment, and the member starts with empty
    /// Members and AdditionalInfo so callers can add to them without null checks.
    /// </summary>
    public SerializableMember(string p_Name, MemberType p_Type, SerializableSecurityType p_SecurityType, bool p_NameIsCaseSensitive)
    {
      Precondition.NotNull(p_Type, () => p_Type);
      Precondition.NotNull(p_SecurityType, () => p_SecurityType);
      Precondition.NotEmpty(p_Name, () => p_Name);
      Name = p_Name;
      Type = p_Type;
      SecurityType = p_SecurityType;
      NameIsCaseSensitive = p_NameIsCaseSensitive;
      Members = new SerializableMembers();
      AdditionalInfo = new List<StringKeyValuePair>();
    }

    /// <summary>
    /// Name and Type stay unset here, and SecurityType gets a new instance with a null Name rather
    /// than the shared Sitecore one.
    /// </summary>
    public SerializableMember()
    {
      SecurityType = new SerializableSecurityType();
      Members = new SerializableMembers();
      AdditionalInfo = new List<StringKeyValuePair>();
    }


    public System.Collections.Generic.List<StringKeyValuePair> AdditionalInfo { get; set; }

    public bool IsGroup { get; set; }

    public SerializableMembers Members { get; set; }

    public string Name { get; set; }

    public bool NameIsCaseSensitive { get; set; }

    public SerializableSecurityType SecurityType { get; set; }

    public MemberType Type { get; set; }
  }

  public class SerializableMembers
  {
    public int Count
    {
      get
      {
        return Values.Count;
      }
    }

    public bool Empty
    {
      get
      {
        return Values.Count == 0;
      }
    }

    /// <summary>
    /// Appends every member of p_Members in order through the single-member Add, so duplicates are
    /// kept.
    /// </summary>
    public void Add(SerializableMembers p_Members)
    {
      Precondition.NotNull(p_Members, () => p_Members);
      foreach (var member in p_Members.Values)
      {
        Add(member);
      }
    }

    public void Add(SerializableMember p_Member)
    {
      Precondition.NotNull(p_Member, () => p_Member);
      Values.Add(p_Member);
    }

    public bool Any(System.Func<SerializableMember, bool> p_Func)
    {
      return Values.Any(p_Func);
    }

    public bool ContainsRecursive(SerializableMember p_Member)
    {
      Precondition.NotNull(p_Member, () => p_Member);

      var visited = new HashSet<SerializableMember>();
      var queue = new Queue<SerializableMember>();

      List<SerializableMember> members = Values;
      bool valueFound = false;
      while (members != null && !valueFound)
      {
        // List.Contains uses Equals, and SerializableMember does not override it, so this matches
        // the same instance, not an equal name.
        valueFound = members.Contains(p_Member);

        if (!valueFound)
        {
          // Only IsGroup members are searched deeper. For example, with top list [A] where A is a
          // group holding [B], searching B fails at the top, queues A, then finds B in A's
          // members.
          foreach (var member in members.Where(member => member.IsGroup))
          {
            queue.Enqueue(member);
          }

          members = null;

          while (members == null && queue.Count > 0)
          {
            SerializableMember member = queue.Dequeue();

            // The visited set skips groups already seen, so groups that contain each other cannot
            // loop forever.
            if (visited.Add(member))
            {
              if (member.Members.Empty == false)
              {
                members = member.Members.Values;
              }
            }
          }
        }
      }

      return valueFound;
    }

    /// <summary>
    /// A public GetEnumerator lets foreach iterate a SerializableMembers directly over its Values.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator()
    {
      Precondition.NotNull(Values, () => Values);
      return Values.GetEnumerator();
    }

    public List<SerializableMember> Values
    {
      get;
      set;
    }

    public SerializableMembers()
    {
      Values = new List<SerializableMember>();
    }
  }

  public class SerializableSecurityType
  {
    public string Name
    {
      get;
      set;
    }

    public static readonly SerializableSecurityType Sitecore = new SerializableSecurityType { Name = "Sitecore" };
  }
}
