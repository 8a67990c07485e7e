using System;

namespace Aldevel.AbstractLayer.License
{
  /// <summary>
  /// Represents a CES administration module capable of handling the license operations
  /// </summary>
  public interface IAdminModuleLicenseHandler
  {
    /// <summary>
    /// Replaces the license with the one specified.
    /// </summary>
    /// <param name="p_LicenseContent">Content of the license.</param>
    void ReplaceLicense(string p_LicenseContent);

    /// <summary>
    /// Checks the license and sets the default license if expired.
    /// </summary>
    /// <returns>The expiry date of the new license.</returns>
    DateTime UpdateLicenseWhenRequired();

    /// <summary>
    /// Sets the default license.
    /// </summary>
    void SetDefaultLicense();
  }
}
