/*
 * Reads the version string from the AldevelSearchUiVersionAttribute on the assembly that contains
 * this code and serves it through IAldevelSearchUiVersionFetcher. The lookup runs lazily on the
 * first GetDefaultMinorVersion call, and the result is kept in a static field shared by every
 * instance for the rest of the process.
 */
using Aldevel.Framework.Utils;
using System;
using System.Linq;

namespace Aldevel.UI.Components.Assembly
{
  public interface IAldevelSearchUiVersionFetcher
  {
    #region Methods

    string GetDefaultMinorVersion();

    #endregion Methods
  }

  public class AldevelSearchUiVersionFromAssemblyFetcher : IAldevelSearchUiVersionFetcher
  {
    ///////////////////////////////////////////////////////////////////////////
    // Variables
    ///////////////////////////////////////////////////////////////////////////

    private static readonly Lazy<string> s_DefaultAldevelSearchUiCdnVersion;

    ///////////////////////////////////////////////////////////////////////////
    // Class Constructor
    ///////////////////////////////////////////////////////////////////////////

    public AldevelSearchUiVersionFromAssemblyFetcher()
    {
    }

    static AldevelSearchUiVersionFromAssemblyFetcher()
    {
      // Lazy in its default mode is thread-safe, so the reflection runs once even when first calls
      // overlap.
      s_DefaultAldevelSearchUiCdnVersion = new Lazy<string>(() =>
      {
        var aldevelSearchUiVersionAttribute =
          new AssemblyWrapper(System.Reflection.Assembly.GetExecutingAssembly())
            .GetCustomAttributes(typeof (AldevelSearchUiVersionAttribute))
            .Cast<AldevelSearchUiVersionAttribute>()
            .FirstOrDefault();

        // A missing attribute yields an empty string, not null; the attribute allows only one per
        // assembly, so FirstOrDefault has at most one to pick.
        return aldevelSearchUiVersionAttribute == null
          ? ""
          : aldevelSearchUiVersionAttribute.AldevelSearchUiVersion;
      });
    }

    ///////////////////////////////////////////////////////////////////////////
    // Methods
    ///////////////////////////////////////////////////////////////////////////

    public string GetDefaultMinorVersion()
    {
      return s_DefaultAldevelSearchUiCdnVersion.Value;
    }
  }
}
