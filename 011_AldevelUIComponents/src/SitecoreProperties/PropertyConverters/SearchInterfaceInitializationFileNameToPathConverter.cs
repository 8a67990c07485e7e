using System.Text.RegularExpressions;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  /// <summary>
  /// When the value being converted is the name of the interface initialization template, this converter returns the path of the interface initialization template item on the Sitecore engine.
  /// </summary>
  public class SearchInterfaceInitializationFileNameToPathConverter : ISitecorePropertyConverter
  {
    /// <summary>
    /// Removes both '/' and '\', so "a/b" becomes "ab" and stays inside the init folder.
    /// </summary>
    private static readonly Regex s_InvalidCharactersRegex = new Regex(@"[\\/]", RegexOptions.Compiled);

    private const string PATH_TO_SEARCH_INTERFACE_INITIALIZATION = "/Aldevel/Hive/init";
    private const string TEMPLATE_EXTENSION = ".cshtml";

    public object Convert(string p_Property)
    {
      if (string.IsNullOrEmpty(p_Property))
      {
        return null;
      }

      // For "main" the result is "/Aldevel/Hive/init/main.cshtml". An empty name returns null.
      return string.Format("{0}/{1}{2}", PATH_TO_SEARCH_INTERFACE_INITIALIZATION, StripInvalidCharacters(p_Property), TEMPLATE_EXTENSION);
    }

    private string StripInvalidCharacters(string p_Value)
    {
      return s_InvalidCharactersRegex.Replace(p_Value, "");
    }
  }
}
