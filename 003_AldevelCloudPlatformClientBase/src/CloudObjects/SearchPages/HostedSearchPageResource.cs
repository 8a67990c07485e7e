using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SearchPages
{
  /// <summary>
  /// One style or script resource of a hosted search page, given by URL or inline content.
  /// </summary>
  public class HostedSearchPageResource : AbstractCloudObject
  {
    #region Constants

    public const string NAME_PARAMETER_NAME = "name";
    /// <summary>
    /// The URL and InlineContent keys differ in casing from name, and each spelling is used as is.
    /// </summary>
    public const string URL_PARAMETER_NAME = "URL";
    public const string INLINE_CONTENT_PARAMETER_NAME = "InlineContent";
    #endregion

    #region Attributes

    public string Name
    {
      get { return GetProperty(NAME_PARAMETER_NAME, ""); }
      set { SetProperty(NAME_PARAMETER_NAME, value); }
    }
    public string Url
    {
      // Each of the three values defaults to an empty string when its key is absent.
      get { return GetProperty(URL_PARAMETER_NAME, ""); }
      set { SetProperty(URL_PARAMETER_NAME, value); }
    }
    public string InlineContent
    {
      get { return GetProperty(INLINE_CONTENT_PARAMETER_NAME, ""); }
      set { SetProperty(INLINE_CONTENT_PARAMETER_NAME, value); }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a HostedSearchPageResource.
    /// </summary>
    public HostedSearchPageResource()
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="HostedSearchPageResource"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="HostedSearchPageResource"/>.</param>
    public HostedSearchPageResource(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }

    #endregion
  }
}
