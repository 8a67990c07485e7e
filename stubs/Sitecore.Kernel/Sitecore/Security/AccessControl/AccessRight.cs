// Stand-in for the host's Sitecore.Security.AccessControl.AccessRight: a named right such as "item:read"; "*" stands for every right.
using System;

namespace Sitecore.Security.AccessControl
{
    public class AccessRight
    {
        public static readonly AccessRight ItemRead = new AccessRight("item:read");

        public AccessRight(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsWildcard => Name == "*";

        public static AccessRight FromName(string name) => new AccessRight(name);

        public override bool Equals(object obj) => obj is AccessRight other && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? "");

        public override string ToString() => Name;

        public static bool operator ==(AccessRight a, AccessRight b) => ReferenceEquals(a, b) || (!(a is null) && a.Equals(b));

        public static bool operator !=(AccessRight a, AccessRight b) => !(a == b);
    }
}
