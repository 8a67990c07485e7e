// Stand-in for the host's Sitecore.IO.FileUtil: maps site-relative paths ("/App_Data/x", "~/x", backslashes too) to files under the site root.
using System;
using System.IO;
using Sitecore.Configuration;

namespace Sitecore.IO
{
    /// <summary>
    /// MapPath leaves empty, site-rooted, colon-bearing or existing paths as they are and joins the
    /// rest to the site root; UnmapPath turns a path under the root into a slash-led one.
    /// </summary>
    public static class FileUtil
    {
        public static string MapPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.StartsWith(Factory.SiteRoot, StringComparison.Ordinal) || path.Contains(":") || File.Exists(path)) {
                return path;
            }
            string relative = path.TrimStart('~').Replace('\\', '/').TrimStart('/');
            return Path.Combine(Factory.SiteRoot, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        public static string UnmapPath(string path)
        {
            string root = Factory.SiteRoot.TrimEnd('/', '\\');
            if (path == null || !path.StartsWith(root, StringComparison.Ordinal)) {
                return path;
            }
            return "/" + path.Substring(root.Length).Replace('\\', '/').TrimStart('/');
        }

        public static bool Exists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        public static string GetFilePathFromFileUri(string fileUri)
        {
            return new Uri(fileUri).LocalPath;
        }

        public static char GetPathSeparator(string path)
        {
            return path != null && path.IndexOf('\\') >= 0 ? '\\' : '/';
        }
    }
}
