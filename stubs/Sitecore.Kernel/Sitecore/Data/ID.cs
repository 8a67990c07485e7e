// Stand-in for the host's Sitecore.Data.ID: an item or field identifier around a Guid, written "{GUID}" in upper case.
using System;

namespace Sitecore.Data
{
    public class ID : IComparable
    {
        public static readonly ID Null = new ID(Guid.Empty);

        public ID(Guid guid)
        {
            Guid = guid;
        }

        public ID(string id) : this(Guid.Parse(id))
        {
        }

        public Guid Guid { get; }

        public bool IsNull => Guid == Guid.Empty;

        public static ID NewID => new ID(Guid.NewGuid());

        public static ID Parse(string id) => new ID(id);

        public static ID Parse(Guid guid) => new ID(guid);

        public static bool IsID(string id) => Guid.TryParse(id, out _);

        public static bool IsNullOrEmpty(ID id) => id is null || id == Null;

        public static bool TryParse(string value, out ID id)
        {
            id = Guid.TryParse(value, out var guid) ? new ID(guid) : null;
            return id != null;
        }

        public int CompareTo(object obj) => Guid.CompareTo((obj as ID)?.Guid ?? Guid.Empty);

        public override bool Equals(object obj) => obj is ID other && other.Guid == Guid;

        public override int GetHashCode() => Guid.GetHashCode();

        public ShortID ToShortID() => new ShortID(this);

        public override string ToString() => Guid.ToString("B").ToUpperInvariant();

        public static bool operator ==(ID a, ID b) => ReferenceEquals(a, b) || (!(a is null) && a.Equals(b));

        public static bool operator !=(ID a, ID b) => !(a == b);
    }
}
