namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Specifies flags for the QueryResult.
  /// </summary>
  [System.Flags()]
  public enum QueryResultFlags
  {
    /// <summary>
    /// Each flag is a distinct power of two so flags combine with bitwise OR; IsAttachment with
    /// HasThumbnail gives 65.
    /// </summary>
    IsAttachment = 1,
    ContainsAttachment = 2,
    HasHtmlVersion = 4,
    IsRecord = 8,
    IsReference = 16,
    IsCopyProtected = 32,
    HasThumbnail = 64,
    HasMobileHtmlVersion = 128,
    SkipSentencesScoring = 256,
    IsCaseSensitive = 512,
    /// <summary>
    /// Indicates that the <see cref="SearchServiceQueryResult"/> contains fields that will not be in the index but have a Boosting Factor that is dependent on the value in the Late Binding Variable value.
    /// </summary>
    HasLateBinding = 1024
  }
}
