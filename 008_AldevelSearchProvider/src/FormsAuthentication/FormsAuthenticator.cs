/*
 * Logs into a site by submitting its login form. It fetches the login page, pulls named hidden
 * state values out of the HTML through the extractor, and adds the configured username field,
 * password field and login command. It then posts the result as a URL-encoded form body. Cookies
 * set by that post land in the shared Cookies container, which callers read after Authenticate
 * returns. The builder, configuration and extractor must be non-null, while a null username or
 * password is sent as an empty value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Processors;

namespace Aldevel.SearchProvider.FormsAuthentication
{
  public class FormsAuthenticator : IFormsAuthenticator
  {
    #region Constructor

    // Inject dependencies through the constructor
    public FormsAuthenticator(IHttpRequestBuilder p_RequestBuilder, FormsAuthConfiguration p_FormsAuthConfiguration, IStateValueExtractor p_StateValueExtractor, string p_SitecoreUsername, string p_SitecorePassword)
    {
      Precondition.NotNull(p_RequestBuilder, () => () => p_RequestBuilder);
      Precondition.NotNull(p_FormsAuthConfiguration, () => () => p_FormsAuthConfiguration);
      Precondition.NotNull(p_FormsAuthConfiguration, () => () => p_FormsAuthConfiguration);
      Precondition.NotNull(p_StateValueExtractor, () => () => p_StateValueExtractor);

      m_FormsAuthConfiguration = p_FormsAuthConfiguration;
      m_RequestBuilder = p_RequestBuilder;
      m_Username = p_SitecoreUsername;
      m_Password = p_SitecorePassword;

      m_StateValueExtractor = p_StateValueExtractor;

      // Starts empty and is attached only to the login POST, so afterwards it holds what that
      // response set; assigning another container before Authenticate redirects those cookies.
      Cookies = new CookieContainer();
    }

    #endregion


    #region IFormsAithenticator Members

    // Performs forms authentication against the configured login page
    public void Authenticate()
    {
      var requestInitial = m_RequestBuilder.BuildHttpRequest(m_FormsAuthConfiguration.FormsAuthLoginPage);

      // Get the state values required to log in
      var html = "";
      // If the response has no stream, html stays empty and every state lookup below runs on an
      // empty page.
      using (var stream = requestInitial.GetResponse().GetResponseStream())
      {
        if (stream != null)
        {
          using (var reader = new StreamReader(stream))
          {
            html = reader.ReadToEnd();
          }
        }
      }

      var values = new List<string>();

      // Tags are separated by semicolons and each tag doubles as the form field name; tags whose
      // extracted value is null or empty are left out of the body.
      var tags = m_FormsAuthConfiguration.FormsAspNetStateTags.Split(';');
      foreach (var tag in tags)
      {
        var state = m_StateValueExtractor.ExtractStateValue(html, tag);
        if (!string.IsNullOrEmpty(state))
          values.Add(tag + "=" + state);
      }

      // Each optional field is added only when its name is configured; the login command is
      // appended verbatim, so it must already be in name=value form.
      if (!string.IsNullOrEmpty(m_FormsAuthConfiguration.FormsAuthUserControl))
        values.Add(m_FormsAuthConfiguration.FormsAuthUserControl + "=" + Uri.EscapeDataString(m_Username ?? ""));
      if (!string.IsNullOrEmpty(m_FormsAuthConfiguration.FormsAuthPasswordControl))
        values.Add(m_FormsAuthConfiguration.FormsAuthPasswordControl + "=" + Uri.EscapeDataString(m_Password ?? ""));
      if (!string.IsNullOrEmpty(m_FormsAuthConfiguration.FormsAuthLoginCommand))
        values.Add(m_FormsAuthConfiguration.FormsAuthLoginCommand);

      // Example: tags "A;B" with values x and y, user control U and command C=1 give
      // "A=x&B=y&U=name&C=1". State values come URL encoded from the extractor and credentials are
      // URL encoded here; names and command are not.
      var text = string.Join("&", values.ToArray());

      // A fresh request to the same login page carries the POST.
      var request = m_RequestBuilder.BuildHttpRequest(m_FormsAuthConfiguration.FormsAuthLoginPage);
      request.Method = "POST";
      request.ContentType = REQUEST_CONTENT_TYPE;
      request.CookieContainer = Cookies;

      using (var requestStream = new StreamWriter(request.GetRequestStream()))
      {
        requestStream.Write(text);
        requestStream.Close();
      }

      // The response body is discarded; only the cookies gathered into the container matter.
      request.GetResponse().Close();
    }

    public CookieContainer Cookies { get; set; }

    #endregion


    #region Member Variables

    /// <summary>
    /// Matches the body built above, which joins name=value pairs with ampersands.
    /// </summary>
    private const string REQUEST_CONTENT_TYPE = "application/x-www-form-urlencoded";

    // Configuration information needed to log in
    private readonly FormsAuthConfiguration m_FormsAuthConfiguration;
    private readonly IHttpRequestBuilder m_RequestBuilder;
    private readonly IStateValueExtractor m_StateValueExtractor;
    private readonly string m_Username;
    private readonly string m_Password;

    #endregion
  }
}
