using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Resources.Media;

namespace Aldevel.SearchProvider.Utils
{
    /// <summary>
    /// Provides utility methods to process URLs.
    /// </summary>
    public class UrlUtilities : Framework.Utils.UrlUtilities
    {
        /// <summary>
        /// Ensures that the specified media URL is a secured media URL.
        /// </summary>
        /// <param name="p_MediaUrl">The media URL.</param>
        /// <returns>The media URL</returns>
        protected override string EnsureSafeMediaUrl(string p_MediaUrl)
        {
            // Empty or null URLs are rejected before hashing.
            Precondition.NotEmpty(p_MediaUrl, ()=>p_MediaUrl);

            // Only URLs that are not already safe get protected, so a protected URL is returned
            // unchanged and never hashed twice.
            if (!HashingUtils.IsSafeUrl(p_MediaUrl))
            {
                return HashingUtils.ProtectAssetUrl(p_MediaUrl);
            }

            return p_MediaUrl;
        }
    }
}
