/*
 * Turns a template name into a .cshtml path under a fixed templates folder, removing slashes and
 * backslashes so the name stays one path segment; null or empty input gives null.
 */
using System.Text.RegularExpressions;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    public class ResultTemplateNameToPathConverter : ISitecorePropertyConverter
    {
        private const string PATH_TO_TEMPLATES = "/Aldevel/Hive/templates";
        private const string TEMPLATE_EXTENSION = ".cshtml";

        /// <summary>
        /// Matches either a backslash or a forward slash.
        /// </summary>
        private static readonly Regex s_InvalidCharactersRegex = new Regex("[\\\\/]", RegexOptions.Compiled);

        public object Convert(string p_Property)
        {
            if (string.IsNullOrEmpty(p_Property))
            {
                return null;
            }

            // For example "Card/Item" gives "/Aldevel/Hive/templates/CardItem.cshtml".
            return string.Format("{0}/{1}{2}", PATH_TO_TEMPLATES, StripInvalidCharacters(p_Property), TEMPLATE_EXTENSION);
        }

        private string StripInvalidCharacters(string p_Value)
        {
            return s_InvalidCharactersRegex.Replace(p_Value, "");
        }
    }
}
