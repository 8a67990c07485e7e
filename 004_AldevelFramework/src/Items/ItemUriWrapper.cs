/*
 * Presents a Sitecore ItemUri as IItemUri. Database name, item ID, language and version pass
 * straight through, and the data-URI and URL forms are converted to strings. The wrapped ItemUri
 * stays reachable through SitecoreItemUri.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data;
    using Sitecore.Globalization;

    public class ItemUriWrapper : IItemUri
    {
        public string DatabaseName
        {
            get
            {
                return SitecoreItemUri.DatabaseName;
            }
        }

        public string DataUri
        {
            get
            {
                // ToDataUri is called twice, once for the null check and once for the string, and
                // a null data URI gives null.
                return SitecoreItemUri.ToDataUri() == null ? null : SitecoreItemUri.ToDataUri().ToString();
            }
        }

        public string DefaultUri
        {
            get
            {
                return SitecoreItemUri.ToString();
            }
        }

        public ID ItemId
        {
            get
            {
                return SitecoreItemUri.ItemID;
            }
        }

        public Language Language
        {
            get
            {
                return SitecoreItemUri.Language;
            }
        }

        public ItemUri SitecoreItemUri { get; private set; }

        public string UrlString
        {
            get
            {
                // Follows the same pattern with an empty string passed to ToUrlString, and a null
                // result maps to null.
                return SitecoreItemUri.ToUrlString("") == null ? null : SitecoreItemUri.ToUrlString("").ToString();
            }
        }

        public Version Version
        {
            get
            {
                return SitecoreItemUri.Version;
            }
        }

        public ItemUriWrapper(ItemUri p_Uri)
        {
            Precondition.NotNull(p_Uri, () => () => p_Uri);

            SitecoreItemUri = p_Uri;
        }
    }
}
