namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// Marks a dialog that shows the <see cref="LicenseInformation"/> control.
  /// </summary>
  public interface IHasLicenseInformationControl
  {
  }
}
