/*
 * Resolves the base URI for the search UI assets. A non-empty CFSC_CDN_URI environment variable
 * wins; next comes the trimmed text of a file under the application base directory; otherwise a
 * fixed default URI is returned.
 */
using System;
using System.IO;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.UI.Components.Internal
{
  public class AldevelForSitecoreSearchUiCdnFetcher : IAldevelForSitecoreSearchUiCdnFetcher
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private static readonly string CFSC_CDN_URI_ENVIRONMENT_VARIABLE = "CFSC_CDN_URI";
    private static readonly string CFSC_CDN_URI_FILE_PATH = @"Aldevel/CFSC_CDN_URI.txt";

    public string GetCdnUri()
    {
      var overridenCdnUri = GetCdnUriOverride();
      // An environment variable holding only spaces passes the IsNullOrEmpty check below but is
      // rejected here, so it falls back to the default.
      if (!string.IsNullOrWhiteSpace(overridenCdnUri))
      {
        return overridenCdnUri;
      }

      return "https://static.cloud.example/searchui";
    }

    private string GetCdnUriOverride()
    {
      var envVar = Environment.GetEnvironmentVariable(CFSC_CDN_URI_ENVIRONMENT_VARIABLE);
      if (!String.IsNullOrEmpty(envVar))
      {
        return envVar;
      }

      // Any failure locating or reading the file is logged at debug level and treated as no
      // override.
      try
      {
        // The relative path is resolved against the AppDomain base directory, not the process
        // working directory.
        var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CFSC_CDN_URI_FILE_PATH);
        if (File.Exists(path))
        {
          return File.ReadAllText(path).Trim();
        }
      }
      catch (Exception ex)
      {
        s_Logger.Debug($"An error has occurred while trying to fetch the '{CFSC_CDN_URI_FILE_PATH}' file.", ex);
      }

      return null;
    }
  }
}
