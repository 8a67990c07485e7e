using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Conversion
{
  /// <summary>
  /// The class takes care of the field names for the sitecore analytics field.
  /// Source : http://sdn.sitecore.net/upload/sitecore6/65/indexing_and_crawling_sc65_usletter.pdf (Page 128)
  /// </summary>
  public static class AnalyticsFieldNameFormatter
  {
    ///<summary>
    /// Returns the field name Content in the index for the specified profile.
    /// This method is just here for encapsulation.
    ///<para/>
    ///E.g: <c>GetProfileCardField("Visitor segments") == "Visitor segments Profile Card"</c>
    ///</summary>
    ///<param name="p_ProfileName">A string containing a valid profile name in this database.</param>
    ///<returns>A string with the field name to use to get the value of the profile in the index.</returns>
    public static string GetProfileCardField(string p_ProfileName)
    {
      // Empty or null profile names are rejected so no field name starts with the bare suffix.
      Precondition.NotEmpty(p_ProfileName, () => p_ProfileName);

      return p_ProfileName + " Profile Card";
    }
    ///<summary>
    /// Returns the value stored in the index for the profile card name of a certain profile.
    /// <para/>
    ///E.g: <c>GetProfileCardNameField("Visitor segments") == "Visitor segments Profile Card Name"</c>
    ///</summary>
    ///<param name="p_ProfileName">A string containing a valid profile name in this database.</param>
    ///<returns>A string with the field name to use to get the "description" of the profile in the index.</returns>
    public static string GetProfileCardNameField(string p_ProfileName)
    {
      Precondition.NotEmpty(p_ProfileName, () => p_ProfileName);
      // The profile name is checked here and again inside GetProfileCardField.
      return GetProfileCardField(p_ProfileName) + " Name";
    }
    ///<summary>
    /// Returns the field name of the key for the profile desired.
    /// <para/>
    /// E.g: <c>GetProfileKeyField("Visitor segments", "Budget") == "Visitor segments Budget Key"</c>
    ///</summary>
    ///<param name="p_ProfileName">A string containing a valid profile name in this database.</param>
    ///<param name="p_ProfileKey">A string containing a valid profile key in this database and in the specified profile.</param>
    ///<returns>A string with the field name to use to get the the score of the profile in the index.</returns>
    public static string GetProfileKeyField(string p_ProfileName, string p_ProfileKey)
    {
      Precondition.NotEmpty(p_ProfileName, () => p_ProfileName);
      Precondition.NotEmpty(p_ProfileKey, () => p_ProfileKey);

      // Key and profile are separated by a single space, so a key containing spaces cannot be told
      // apart from the profile name in the result.
      return p_ProfileName + " " + p_ProfileKey + " Key";
    }

    ///<summary>
    /// Returns the field name of the percentage value for the profile key desired.
    /// <para/>
    /// E.g: <c>GetProfileKeyPercentField("Visitor segments", "Budget") == "Visitor segments Budget Key Percent"</c>
    ///</summary>
    ///<param name="p_ProfileName">A string containing a valid profile name in this database.</param>
    ///<param name="p_ProfileKey">A string containing a valid profile key in this database and in the specified profile.</param>
    ///<returns>A string with the field name to use to get the percentage value of the profile in the index.</returns>
    public static string GetProfileKeyPercentField(string p_ProfileName, string p_ProfileKey)
    {
      Precondition.NotEmpty(p_ProfileName, () => p_ProfileName);
      Precondition.NotEmpty(p_ProfileKey, () => p_ProfileKey);
      
      // Always the key field name with " Percent" appended, so the two names stay in step.
      return GetProfileKeyField(p_ProfileName, p_ProfileKey) + " Percent";
    }
  }
}
