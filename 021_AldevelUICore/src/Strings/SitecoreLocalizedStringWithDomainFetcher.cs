/*
 * Looks up a key in a fixed dictionary domain and falls back to the global dictionary. A result
 * equal to the key counts as not found, so a phrase identical to its key also triggers the
 * fallback.
 */
using Sitecore.Globalization;

namespace Aldevel.UI.Core.Strings
{
    public class SitecoreLocalizedStringWithDomainFetcher : ILocalizedStringFetcher
    {
        private readonly string m_DictionaryDomainId;

        public SitecoreLocalizedStringWithDomainFetcher(string p_DictionaryDomainId)
        {
            m_DictionaryDomainId = p_DictionaryDomainId;
        }

        public string this[string p_Key]
        {
            get
            {
                string translation = Translate.TextByDomain(m_DictionaryDomainId, p_Key);
                if (translation == p_Key)
                {
                    translation = Translate.Text(p_Key);
                }
                return translation;
            }
        }
    }
}
