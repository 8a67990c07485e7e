/*
 * Path helpers: one appends a trailing backslash, and the other accepts only rooted directory
 * paths that end in a separator, are already normalized and parse as a URI with no host name.
 */
using System;
using System.IO;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System.Reflection;

namespace Aldevel.Framework.Utils
{
  public static class FileUtilities
  {
    private const string BACKSLASH = "\\";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public static string EnsureTrailingBackSlash(this string p_Path)
    {
      Precondition.NotNull(p_Path, () => p_Path);
      
      // Only a backslash counts, so "C:\dir/" becomes "C:\dir/\".
      if (!p_Path.EndsWith(BACKSLASH))
      {
        return p_Path + BACKSLASH;
      }
      return p_Path;
    }
    
    public static bool IsWellFormedAbsoluteDirectoryPath(string p_AbsoluteDirectoryPath)
    {
      s_Logger.TraceEntering("IsWellFormedAbsoluteDirectoryPath");
      Precondition.NotEmpty(p_AbsoluteDirectoryPath, () => p_AbsoluteDirectoryPath);
      
      // GetFileName returns "" only when the path ends in a directory separator, so "C:\temp\"
      // passes this step and "C:\temp" fails.
      bool doesMatchAnAbsoluteDirectoryPath = Path.IsPathRooted(p_AbsoluteDirectoryPath) && Path.GetFileName(p_AbsoluteDirectoryPath) == "";

      if (doesMatchAnAbsoluteDirectoryPath)
      {
        try
        {
          // Rejects any path that normalization changes, for example "C:\a\..\b\", which
          // GetFullPath turns into "C:\b\".
          doesMatchAnAbsoluteDirectoryPath = Path.GetFullPath(p_AbsoluteDirectoryPath) == p_AbsoluteDirectoryPath;
          if (doesMatchAnAbsoluteDirectoryPath)
          {
            var newUri = new Uri(p_AbsoluteDirectoryPath, UriKind.Absolute);
            // A local path such as "C:\temp\" gives a Basic host type, while a UNC path such as
            // "\\server\share\" carries a host name and is rejected.
            doesMatchAnAbsoluteDirectoryPath = newUri.HostNameType == UriHostNameType.Basic;
          }
        }
        catch (Exception e)
        {
          // Exceptions from GetFullPath or the Uri constructor are logged and count as a failed
          // check instead of propagating.
          doesMatchAnAbsoluteDirectoryPath = false;
          s_Logger.Error(string.Format("The path \"{0}\" is not considered as an absolute directory path because of the following exception.", p_AbsoluteDirectoryPath), e);
        }
      }

      s_Logger.TraceExiting("IsWellFormedAbsoluteDirectoryPath");

      return doesMatchAnAbsoluteDirectoryPath;
    }

  }

}
