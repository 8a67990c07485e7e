using System.Text.RegularExpressions;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  /// <summary>
  /// When the value being converted is the name of the SearchBox initialization template, this converter returns the path of the SearchBox initialization template item.
  /// </summary>
  public class SearchBoxInitializationFileNameToPathConverter : ISitecorePropertyConverter
  {
    /// <summary>
    /// Removes both '/' and '\' so that a name cannot reach outside the template folder.
    /// </summary>
    private static readonly Regex s_InvalidCharactersRegex = new Regex(@"[\\/]", RegexOptions.Compiled);

    private const string PATH_TO_SEARCH_BOX_INITIALIZATION = "/Aldevel/Hive/search box init";
    private const string TEMPLATE_EXTENSION = ".cshtml";

    public object Convert(string p_Property)
    {
      if (string.IsNullOrEmpty(p_Property))
      {
        return null;
      }

      // For "main" the result is "/Aldevel/Hive/search box init/main.cshtml".
      return string.Format("{0}/{1}{2}", PATH_TO_SEARCH_BOX_INITIALIZATION, StripInvalidCharacters(p_Property), TEMPLATE_EXTENSION);
    }

    private string StripInvalidCharacters(string p_Value)
    {
      return s_InvalidCharactersRegex.Replace(p_Value, "");
    }
  }
}
