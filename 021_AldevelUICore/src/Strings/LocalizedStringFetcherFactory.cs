/*
 * Deprecated factory that returns a new domain-bound localized string fetcher for the given
 * dictionary domain on every call.
 */
using System;

namespace Aldevel.UI.Core.Strings
{
    [Obsolete("This class is deprecated and will be removed in a future version.")]
    public class LocalizedStringFetcherFactory : ILocalizedStringFetcherFactory
    {
        public ILocalizedStringFetcher Create(string p_DictionaryDomain)
        {
            return new SitecoreLocalizedStringWithDomainFetcher(p_DictionaryDomain);
        }
    }
}
