// Stand-in for the host's Sitecore.Resources.Media.HashingUtils: signs media URLs with a "hash" query value, so resized media can't be asked for at will.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Sitecore.Resources.Media
{
    public static class HashingUtils
    {
        public static bool IsSafeUrl(string url)
        {
            int index = url.IndexOf("hash=", StringComparison.OrdinalIgnoreCase);
            return index < 0 ? !url.Contains("?") : url.Substring(index + 5).Split('&')[0] == Hash(Unsigned(url));
        }

        public static string ProtectAssetUrl(string url)
        {
            string unsigned = Unsigned(url);
            return unsigned + (unsigned.Contains("?") ? "&" : "?") + "hash=" + Hash(unsigned);
        }

        private static string Unsigned(string url)
        {
            string[] parts = url.Split('?');
            if (parts.Length < 2)
            {
                return url;
            }
            string query = string.Join("&", parts[1].Split('&').Where(pair => !pair.StartsWith("hash=", StringComparison.OrdinalIgnoreCase)));
            return query.Length == 0 ? parts[0] : parts[0] + "?" + query;
        }

        /// <summary>
        /// Here the hash is a bare SHA-1 of the URL, without the shared secret that Sitecore's
        /// media request protection mixes in.
        /// </summary>
        private static string Hash(string url)
        {
            using (var sha = SHA1.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(url)).Select(b => b.ToString("X2")));
            }
        }
    }
}
