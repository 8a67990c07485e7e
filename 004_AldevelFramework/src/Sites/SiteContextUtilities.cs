using System;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Sites
{
  internal static class SiteContextUtilities
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public static string GetScheme(ISiteInfo p_SiteInfo, IUrlUtilities p_UrlUtilities)
    {
      string scheme = p_SiteInfo.Scheme;
      if (String.IsNullOrEmpty(scheme))
      {
        try
        {
          scheme = GetServerUri(p_UrlUtilities).Scheme;
        }
        catch (UriFormatException ex)
        {
          s_Logger.Debug("Unable to retrieve ServerUrl.", ex);
        }
      }
      return scheme;
    }

    public static string GetTargetHostName(ISiteInfo p_SiteInfo, IUrlUtilities p_UrlUtilities)
    {
      string host = p_SiteInfo.TargetHostName;
      if (String.IsNullOrEmpty(host))
      {
        try
        {
          host = GetServerUri(p_UrlUtilities).Host;
        }
        catch (UriFormatException ex)
        {
          s_Logger.Debug("Unable to retrieve ServerUrl.", ex);
        }
      }
      return host;
    }

    public static string GetFullTargetHostName(ISiteInfo p_SiteInfo, IUrlUtilities p_UrlUtilities)
    {
      string scheme = GetScheme(p_SiteInfo, p_UrlUtilities);
      string host = GetTargetHostName(p_SiteInfo, p_UrlUtilities);

      // If either part is still missing, an empty string is returned instead of a partial URL such
      // as "://host".
      if (String.IsNullOrEmpty(scheme) || String.IsNullOrEmpty(host))
      {
        s_Logger.Debug("Unable to retrieve full target hostname.");
        return String.Empty;
      }

      return scheme + "://" + host;
    }

    private static Uri GetServerUri(IUrlUtilities p_UrlUtilities)
    {
      // The URL is parsed on every call. Callers catch only UriFormatException, so other failures,
      // such as a null URL, propagate.
      return new Uri(p_UrlUtilities.GetServerUrl());
    }
  }
}
