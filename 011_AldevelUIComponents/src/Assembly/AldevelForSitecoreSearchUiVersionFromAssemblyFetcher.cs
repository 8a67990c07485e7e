/*
 * Reads the UI version from a custom attribute on the executing assembly once, and
 * GetDefaultVersion returns that cached string on every call.
 */
using System;
using System.Linq;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.Assembly
{
  /// <inheritdoc />
  public class AldevelForSitecoreSearchUiVersionFromAssemblyFetcher : IAldevelForSitecoreSearchUiVersionFetcher
  {
    /// <summary>
    /// The lookup runs on first access to Value only, and later calls reuse the result.
    /// </summary>
    private static readonly Lazy<string> s_DefaultAldevelForSitecoreSearchUiCdnVersion = new Lazy<string>(()=>
    {
      AldevelForSitecoreSearchUiVersionAttribute customAttributeAldevelForSitecoreSearchUiVersion = new AssemblyWrapper(System.Reflection.Assembly.GetExecutingAssembly()).GetCustomAttributes(typeof(AldevelForSitecoreSearchUiVersionAttribute)).Cast<AldevelForSitecoreSearchUiVersionAttribute>().FirstOrDefault();

      if (customAttributeAldevelForSitecoreSearchUiVersion == null)
      {
        // An assembly without the attribute yields an empty string rather than null, and that
        // empty result stays cached.
        return "";
      }

      return customAttributeAldevelForSitecoreSearchUiVersion.AldevelForSitecoreSearchUiVersion;
    });

    /// <inheritdoc />
    public String GetDefaultVersion()
    {
      return s_DefaultAldevelForSitecoreSearchUiCdnVersion.Value;
    }
  }
}
