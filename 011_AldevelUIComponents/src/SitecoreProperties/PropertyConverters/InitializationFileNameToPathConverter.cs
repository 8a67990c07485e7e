using System;
using System.Text.RegularExpressions;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    public class InitializationFileNameToPathConverter : ISitecorePropertyConverter
    {
        private const string PATH_TO_TEMPLATES = "/Aldevel/Hive/Init";
        private const string TEMPLATE_EXTENSION = ".cshtml";
        private static readonly Regex s_InvalidCharactersRegex = new Regex(@"[\\/]", RegexOptions.Compiled);

        public object Convert(string p_Property)
        {
            if (string.IsNullOrEmpty(p_Property))
            { return null; }

            return $"{PATH_TO_TEMPLATES}/{StripInvalidCharacters(p_Property)}{TEMPLATE_EXTENSION}";
        }

        private string StripInvalidCharacters(string p_Value)
        {
            return s_InvalidCharactersRegex.Replace(p_Value, "");
        }

    }
}
