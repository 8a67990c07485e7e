/*
 * Holds the fields of a hosted search page in the property store inherited from
 * AbstractCloudObject, one entry per string key declared below. Each property getter calls
 * GetProperty with its key and a fallback value, and each setter calls SetProperty with the same
 * key. A page is built either empty or from a dictionary handed to the base constructor. Css and
 * Javascript hold sequences of HostedSearchPageResource objects.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SearchPages
{
  public class HostedSearchPage : AbstractCloudObject
  {
    #region Constants

    /// <summary>
    /// These strings are the keys that the properties below pass to GetProperty and SetProperty, so
    /// changing a value changes which stored entry is read and written.
    /// </summary>
    public const string ID_PARAMETER_NAME = "id";
    public const string NAME_PARAMETER_NAME = "name";
    public const string TITLE_PARAMETER_NAME = "title";
    public const string LAST_MODIFIED_PARAMETER_NAME = "lastModified";
    public const string HTML_PARAMETER_NAME = "html";
    public const string CSS_PARAMETER_NAME = "css";
    public const string JAVASCRIPT_PARAMETER_NAME = "javascript";

    #endregion
    
    #region Attributes

    public string Id
    {
      get { return GetProperty(ID_PARAMETER_NAME, ""); }
      set { SetProperty(ID_PARAMETER_NAME, value); }
    }
    public string Name
    {
      get { return GetProperty(NAME_PARAMETER_NAME, ""); }
      set { SetProperty(NAME_PARAMETER_NAME, value); }
    }
    public string Title
    {
      get { return GetProperty(TITLE_PARAMETER_NAME, ""); }
      set { SetProperty(TITLE_PARAMETER_NAME, value); }
    }
    public DateTime LastModified
    {
      // The fallback passed to GetProperty is DateTime.MinValue, which callers can compare against
      // to tell that no date was read.
      get { return GetProperty(LAST_MODIFIED_PARAMETER_NAME, DateTime.MinValue); }
      set { SetProperty(LAST_MODIFIED_PARAMETER_NAME, value); }
    }
    public string Html
    {
      get { return GetProperty(HTML_PARAMETER_NAME, ""); }
      set { SetProperty(HTML_PARAMETER_NAME, value); }
    }    
    public IEnumerable<HostedSearchPageResource> Css
    {
      // The cast sets the type argument of GetProperty to IEnumerable<HostedSearchPageResource>
      // instead of List, so the value is requested as the property's declared type. A new empty
      // list is built on every read to serve as the fallback.
      get { return GetProperty(CSS_PARAMETER_NAME, (IEnumerable<HostedSearchPageResource>) new List<HostedSearchPageResource>()); }
      set { SetProperty(CSS_PARAMETER_NAME, value); }
    }
    public IEnumerable<HostedSearchPageResource> Javascript
    {
      get { return GetProperty(JAVASCRIPT_PARAMETER_NAME, (IEnumerable<HostedSearchPageResource>) new List<HostedSearchPageResource>()); }
      set { SetProperty(JAVASCRIPT_PARAMETER_NAME, value); }
    }

    #endregion
    
    #region Constructors

    /// <summary>
    /// The default constructor for a HostedSearchPage.
    /// </summary>
    public HostedSearchPage()
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="HostedSearchPage"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="HostedSearchPage"/>.</param>
    public HostedSearchPage(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }

    #endregion
  }
}
