// Stand-in for the host's Sitecore.Globalization.Translate: the host's dictionary lookup; the stand-in has no dictionary entries, so a text is its own translation.
namespace Sitecore.Globalization
{
    public static class Translate
    {
        public static string Text(string key) => key;

        public static string TextByDomain(string domain, string key) => key;
    }
}
