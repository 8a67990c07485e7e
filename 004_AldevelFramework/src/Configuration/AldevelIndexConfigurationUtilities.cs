using System;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Xml;

namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// Provides methods to use with <see cref="AldevelIndexConfiguration"/> raw XML data.
  /// </summary>
  public static class AldevelIndexConfigurationUtilities
  {
    /// <summary>
    /// The setting element name
    /// </summary>
    private const string SETTING_NAME_ATTRIBUTE = "name";

    /// <summary>
    /// The setting value element name
    /// </summary>
    private const string SETTING_VALUE_ATTRIBUTE = "value";

    /// <summary>
    /// The setting element name
    /// </summary>
    private const string SETTING_ELEMENT_NAME = "setting";

    /// <summary>
    /// The select setting element from d name xpath
    /// </summary>
    private const string SELECT_SETTING_ELEMENT_XPATH_FORMAT = "//setting[@name=\"{0}\"]";

    /// <summary>
    /// The <see cref="s_SettingsElementPath"/> <see cref="XmlElementPath"/> part 1.
    /// </summary>
    private const string SETTINGS_ELEMENT_PATH_PART_1 = "configuration";

    /// <summary>
    /// The <see cref="s_SettingsElementPath"/> <see cref="XmlElementPath"/> part 2.
    /// </summary>
    private const string SETTINGS_ELEMENT_PATH_PART_2 = "sitecore";

    /// <summary>
    /// The <see cref="s_SettingsElementPath"/> <see cref="XmlElementPath"/> part 3.
    /// </summary>
    private const string SETTINGS_ELEMENT_PATH_PART_3 = "settings";

    /// <summary>
    /// The complete path of the setting element.
    /// E.g. "/configuration/sitecore/settings" 
    /// </summary>
    private static readonly string s_SettingsElementPath = string.Format(
      "/{0}/{1}/{2}",
      SETTINGS_ELEMENT_PATH_PART_1,
      SETTINGS_ELEMENT_PATH_PART_2,
      SETTINGS_ELEMENT_PATH_PART_3);

    /// <summary>
    /// The <see cref="XmlElementPath"/> version of the <see cref="s_SettingsElementPath"/> path.
    /// </summary>
    private static readonly XmlElementPath s_SettingsXmlElementPath = new XmlElementPath
                                                                      {
                                                                        SETTINGS_ELEMENT_PATH_PART_1,
                                                                        SETTINGS_ELEMENT_PATH_PART_2,
                                                                        SETTINGS_ELEMENT_PATH_PART_3
                                                                      };

    /// <summary>
    /// Retrieve a <c>setting</c> element from <c>settings</c> part of a <see cref="XmlDocument"/>.
    /// Format of the element:<br/>
    /// <c>&lt;setting name="name" value="value" /&gt;</c>
    /// </summary>
    /// <param name="p_Document">A <see cref="XmlDocument"/> passed as reference.</param>
    /// <param name="p_SettingName">Name of the <c>setting</c> to retrieve.</param>
    /// <returns><c>null</c> if pre-requisites are not met, otherwise a <see cref="XmlElement"/>.</returns>
    /// <exception cref="ArgumentNullException">If any of the following parameter is null: p_Document</exception>
    /// <exception cref="ArgumentException">If p_SettingName is an empty string.</exception>
    public static XmlElement GetSettingElement(XmlDocument p_Document, string p_SettingName)
    {
      // The document is required; an empty name is rejected before it is placed into the XPath.
      Precondition.NotNull(p_Document, () => () => p_Document);
      Precondition.NotEmpty(p_SettingName, () => () => p_SettingName);

      // The name is inserted as is, so a name containing a double quote would break the
      // expression.
      var xPath = string.Format(SELECT_SETTING_ELEMENT_XPATH_FORMAT, p_SettingName);

      // The leading "//" matches a setting anywhere in the document, not only under
      // /configuration/sitecore/settings; the first match wins.
      return p_Document.SelectSingleNode(xPath) as XmlElement;
    }

    /// <summary>
    /// Gets the value of a <c>setting</c> element from <c>settings</c> part of a <see cref="XmlDocument"/>.
    /// Format of the element:<br/>
    /// <c>&lt;setting name="name" value="value" /&gt;</c>
    /// </summary>
    /// <param name="p_Document">A <see cref="XmlDocument"/> passed as reference.</param>
    /// <param name="p_SettingName">Name of the <c>setting</c> to retrieve.</param>
    /// <returns>Empty string if pre-requisites are not met, otherwise the value of the attribute (can be empty).</returns>
    /// <exception cref="ArgumentNullException">If any of the following parameter is null: p_Document</exception>
    /// <exception cref="ArgumentException">If p_SettingName is an empty string.</exception>
    public static string GetSettingValue(XmlDocument p_Document, string p_SettingName)
    {
      Precondition.NotNull(p_Document, () => () => p_Document);
      Precondition.NotEmpty(p_SettingName, () => () => p_SettingName);

      var settingElement = GetSettingElement(p_Document, p_SettingName);

      // A missing element and a missing value attribute both give an empty string, so callers
      // cannot tell them apart.
      var result = string.Empty;

      if (settingElement != null && settingElement.HasAttribute(SETTING_VALUE_ATTRIBUTE))
      {
        result = settingElement.Attributes[SETTING_VALUE_ATTRIBUTE].Value;
      }

      return result;
    }

    /// <summary>
    /// Sets the value of a <c>setting</c> element from <c>settings</c> part of a <see cref="XmlDocument"/>.
    /// Format of the element:<br/>
    /// <c>&lt;setting name="p_SettingName" value="p_SettingValue" /&gt;</c>
    /// </summary>
    /// <param name="p_Document">A <see cref="XmlDocument"/> passed as reference.</param>
    /// <param name="p_SettingName">Name of the <c>setting</c> to modify <c>value</c> attribute.</param>
    /// <param name="p_SettingValue">Value of the <c>setting</c> to assign.</param>
    /// <exception cref="ArgumentNullException">If any of the following parameter is null: p_Document, p_SettingValue.</exception>
    /// <exception cref="ArgumentException">If p_SettingName is an empty string.</exception>
    public static void SetSettingValue(XmlDocument p_Document, string p_SettingName, string p_SettingValue)
    {
      Precondition.NotNull(p_Document, () => () => p_Document);
      Precondition.NotEmpty(p_SettingName, () => () => p_SettingName);
      // Null is rejected, but an empty value is allowed and is written as an empty attribute.
      Precondition.NotNull(p_SettingValue, () => () => p_SettingValue);

      var settingElement = GetSettingElement(p_Document, p_SettingName);
      // When no setting exists yet, one is created under /configuration/sitecore/settings with its
      // name attribute set.
      if (settingElement == null)
      {
        XmlElement parentElement = EnsureParentSettingsElement(p_Document);

        settingElement = p_Document.CreateElement(SETTING_ELEMENT_NAME);
        settingElement.SetAttribute(SETTING_NAME_ATTRIBUTE, p_SettingName);
        parentElement.AppendChild(settingElement);
      }

      // Runs for both found and created elements, overwriting any earlier value.
      settingElement.SetAttribute(SETTING_VALUE_ATTRIBUTE, p_SettingValue);
    }

    /// <summary>
    /// Trim the input if and only if it ends or starts with a carriage return (CR) or a line feed (LF) or both (CR-LF). Other white spaces are not affected by this method.
    /// </summary>
    /// <param name="p_Value">Input string to remove CR LF before and after.</param>
    /// <returns>Output string without CR or LF at both ends, StartOfString or EndOfString.</returns>
    public static string TrimValue(this string p_Value)
    {
      // Null passes through unchanged, so callers must handle a null result.
      string output = p_Value;
      if (output != null)
      {
        // Trims only when a line feed comes before the first non-blank character; for example, "
        // x" keeps its spaces but "\n  x" becomes "x".
        if (HasLineBreakBeforeValue(output))
        {
          // TrimStart removes all leading white space, including spaces, once a line feed was
          // found.
          output = output.TrimStart();
        }

        // Checked on the already start-trimmed string, so each end is decided on its own.
        if (HasLineBreakAfterValue(output))
        {
          output = output.TrimEnd();
        }
      }

      return output;
    }

    /// <summary>
    /// Ensures the parent <see cref="XmlElement"/> <see cref="s_SettingsXmlElementPath"/> is present in the <see cref="XmlDocument"/> <c>p_Document</c> and returns it.
    /// </summary>
    /// <param name="p_Document">The <see cref="XmlDocument"/> to modify.</param>
    /// <returns>The parent <see cref="XmlElement"/> <see cref="s_SettingsXmlElementPath"/> present in the <see cref="XmlDocument"/> <c>p_Document</c>.</returns>
    private static XmlElement EnsureParentSettingsElement(XmlDocument p_Document)
    {
      // Ensure settings node(s) exist.
      XmlNodeExtensions.FindOrCreateNode(p_Document, s_SettingsXmlElementPath);

      // The path selected here must match the path created above, or this returns null.
      XmlElement parentElement = p_Document.SelectSingleNode(s_SettingsElementPath) as XmlElement;

      return parentElement;
    }

    /// <summary>
    /// Determines if the input string starts with a line feed.
    /// </summary>
    /// <param name="p_Value">Input string to evaluate whether or not there is a trailing CR LF before the first character.</param>
    /// <returns><c>true</c> if the string starts with a trailing CR LF before the first character, <c>false</c> otherwise.</returns>
    private static bool HasLineBreakBeforeValue(string p_Value)
    {
      var isNewLine = false;
      foreach (char character in p_Value)
      {
        // Stops at the first non-blank character or the first line feed; plain spaces and tabs are
        // skipped.
        if (!ContinueEvaluateCharacter(character, out isNewLine))
        {
          break;
        }
      }

      return isNewLine;
    }

    /// <summary>
    /// Determines if the input string ends with a line feed.
    /// </summary>
    /// <param name="p_Value">Input string to evaluate whether or not there is a trailing CR LF after the last character.</param>
    /// <returns><c>true</c> if the string ends with a trailing CR LF after the last character, <c>false</c> otherwise.</returns>
    private static bool HasLineBreakAfterValue(string p_Value)
    {
      var isNewLine = false;
      // Scans from the end, so only the trailing white space run is examined.
      for (int index = p_Value.Length - 1; index >= 0; index--)
      {
        if (!ContinueEvaluateCharacter(p_Value[index], out isNewLine))
        {
          break;
        }
      }

      return isNewLine;
    }

    /// <summary>
    /// Determines if the character passed in should continue being evaluated. If not, it sets the value of <paramref name="p_IsLineBreak"/>.
    /// </summary>
    /// <param name="p_Character">Character to evaluate whether or we should continue evaluating the entire string.</param>
    /// <param name="p_IsLineBreak">Output<c>bool</c> to set to <c>true</c> if the character is CR or LF (or CR-LF), <c>false</c> otherwise.</param>
    /// <returns><c>true</c> if we should continue to evaluate string characters, <c>false</c> otherwise.</returns>
    private static bool ContinueEvaluateCharacter(char p_Character, out bool p_IsLineBreak)
    {
      p_IsLineBreak = false;
      // A non-blank character ends the scan with no line break found.
      if (!char.IsWhiteSpace(p_Character))
      {
        return false;
      }

      if (IsLineBreakCharacter(p_Character))
      {
        p_IsLineBreak = true;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Determines if the character is a line feed or not.
    /// </summary>
    /// <param name="p_Character">Character to evaluate whether it is a line feed or not.</param>
    /// <returns><c>true</c> if the input character is a line feed, <c>false</c> otherwise.</returns>
    private static bool IsLineBreakCharacter(char p_Character)
    {
      // Only '\n' counts; a lone '\r' is treated as plain white space and does not trigger
      // trimming.
      return p_Character.Equals('\n');
    }
  }
}
