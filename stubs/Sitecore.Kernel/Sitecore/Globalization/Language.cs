// Stand-in for the host's Sitecore.Globalization.Language: a content language named by its culture code ("en", "fr-CA").
using System;
using System.Globalization;

namespace Sitecore.Globalization
{
    public sealed class Language
    {
        public Language(string name)
        {
            Name = name ?? "";
        }

        public string Name { get; }

        // Left out of JSON: a culture's parent chain ends in the invariant culture, its own parent.
        [System.Web.Script.Serialization.ScriptIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                try { return CultureInfo.GetCultureInfo(Name); }
                catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
            }
        }

        public static Language Current => Context.Language;

        public static Language Parse(string name) => new Language(name);

        public static bool TryParse(string name, out Language language)
        {
            language = string.IsNullOrEmpty(name) ? null : new Language(name);
            return language != null;
        }

        public override bool Equals(object obj) => obj is Language other && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name);

        public override string ToString() => Name;

        public static bool operator ==(Language a, Language b) => ReferenceEquals(a, b) || (!(a is null) && a.Equals(b));

        public static bool operator !=(Language a, Language b) => !(a == b);
    }
}
