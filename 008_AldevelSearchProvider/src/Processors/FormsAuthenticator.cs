#pragma warning disable 618

using System;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.FormsAuthentication;
using SitecoreFormsAuthenticator = Aldevel.SearchProvider.FormsAuthentication.FormsAuthenticator;

namespace Aldevel.SearchProvider.Processors
{
  /// <summary>
  ///   Represents the component responsible for The Sitecore's forms authentication process.
  /// </summary>
  [Obsolete("This class has been moved to the \"Aldevel.SearchProvider.FormsAuthenticator\" namespace.")]
  public class FormsAuthenticator : SitecoreFormsAuthenticator, IFormsAuthenticator
  {
    /// <summary>
    ///   Constructor of the <see cref="FormsAuthenticator"/> class.
    /// </summary>
    /// <param name="p_RequestBuilder"> The request builder. </param>
    /// <param name="p_FormsAuthConfiguration"> The forms authentication configuration. </param>
    /// <param name="p_StateValueExtractor"> The state value extractor. </param>
    /// <param name="p_SitecoreUsername"> The Sitecore username. </param>
    /// <param name="p_SitecorePassword"> The Sitecore password. </param>
    public FormsAuthenticator(IHttpRequestBuilder p_RequestBuilder, FormsAuthConfiguration p_FormsAuthConfiguration, IStateValueExtractor p_StateValueExtractor, string p_SitecoreUsername, string p_SitecorePassword) : base(p_RequestBuilder, p_FormsAuthConfiguration, p_StateValueExtractor, p_SitecoreUsername, p_SitecorePassword)
    {
    }
  }
}
