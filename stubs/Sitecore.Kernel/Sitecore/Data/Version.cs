// Stand-in for the host's Sitecore.Data.Version: a version number of an item in one language (0 stands for "the latest").
namespace Sitecore.Data
{
    /// <summary>
    /// Versions compare by number alone; Parse turns unreadable text into 0, the latest version,
    /// while TryParse rejects that text and negative numbers.
    /// </summary>
    public sealed class Version
    {
        public static readonly Version Latest = new Version(0);

        public static readonly Version First = new Version(1);

        public Version(int number)
        {
            Number = number;
        }

        public int Number { get; }

        public static Version Parse(int number) => new Version(number);

        public static Version Parse(string number) => new Version(int.TryParse(number, out var value) ? value : 0);

        public static bool TryParse(string number, out Version version)
        {
            version = int.TryParse(number, out var value) && value >= 0 ? new Version(value) : null;
            return version != null;
        }

        public override bool Equals(object obj) => obj is Version other && other.Number == Number;

        public override int GetHashCode() => Number;

        public override string ToString() => Number.ToString();

        public static bool operator ==(Version a, Version b) => ReferenceEquals(a, b) || (!(a is null) && a.Equals(b));

        public static bool operator !=(Version a, Version b) => !(a == b);
    }
}
