/*
 * Reports the version number, with or without the revision part.
 */
namespace Aldevel.Framework.Utils
{
  public interface IAbout
  {
    string GetVersionNumber(bool p_IncludeRevision);
  }
}
