/*
 * Single entry point for triggering a restart.
 */
namespace Aldevel.Framework.Utils
{
  public interface IRestarter
  {
    // Restarts Sitecore.
    void Restart();
  }
}
