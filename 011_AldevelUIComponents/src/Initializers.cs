/*
 * Names of the searchbox and recommendations initializers, held as string constants.
 */
namespace Aldevel.UI.Components
{
  public static class Initializers
  {
    public const string SEARCHBOX = "Initialize Searchbox";
    public const string RECOMMENDATIONS = "Initialize Recommendations";
  }
}
