using System;
using System.Web;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory;
using Aldevel.UI.Components.Dependencies;
using Sitecore.Mvc.Helpers;
using Sitecore.Mvc.Presentation;
using Sitecore.Web;
using Sitecore.Web.UI;
using IAldevelSettings = Aldevel.Framework.IAldevelSettings;

namespace Aldevel.UI.Components.Extensions
{
  public static class SitecoreHelperExtensions
  {
    /// <summary>
    /// The services are resolved once per AppDomain when the class is first used. If this fails,
    /// every later call to any member of the class throws TypeInitializationException.
    /// </summary>
    static SitecoreHelperExtensions()
    {
      s_AldevelSettings = StaticComponentsServiceFetcher.GetService<IAldevelSettings>();
      s_SitecoreFeatureResolver = StaticComponentsServiceFetcher.GetService<ISitecoreFeaturesResolver>();
      s_VisitorIdentificationProviderTypeHandler = StaticComponentsServiceFetcher.GetService<ICreateInstanceTypeHandler<WebControl>>();
    }

    /// <summary>
    /// Dynamic placeholder syntax used for Aldevel Searchmodule component. Auto-generates the unique ID of the placeholder using the rendering context if it is not inside a Page Editor, or of the layout in the page editor.
    /// </summary>
    /// <param name="p_SitecoreHelper">The provider.</param>
    /// <param name="p_GroupName">Name of the placeholder.</param>
    /// <param name="p_UniqueId">Unique id used.</param>
    /// <returns>The complete string for the <code type="htmlmixed"><@sitecore.placeholder@></code> tag.</returns>
    public static HtmlString AldevelDynamicPlaceholder(this SitecoreHelper p_SitecoreHelper, string p_GroupName, string p_UniqueId)
    {
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      Precondition.NotEmpty(p_GroupName, () => p_GroupName);
      Precondition.NotEmpty(p_UniqueId, () => p_UniqueId);

      // The placeholder key is "{group}_dynamic_{id}". The same group and id must give the same
      // key on every render, or content bound to the placeholder is lost.
      return p_SitecoreHelper.Placeholder(string.Format("{0}_dynamic_{1}", p_GroupName, p_UniqueId));
    }

    /// <summary>
    /// Calls AldevelDynamicPlaceholder(p_SitecoreHelper p_GroupName, GetUniqueIDForPlaceholderFromRendering()) to automatically generate the placeholder unique ID, but throws an exception if it is unable to retrieve it. Used in the context of an MVC rendering. 
    /// </summary>
    /// <exception cref="System.NullReferenceException">Thrown when indirectly calling AldevelDynamicPlaceholder without supplying a valid unique ID.</exception>
    public static HtmlString AldevelDynamicPlaceholder(this SitecoreHelper p_SitecoreHelper, string p_GroupName)
    {
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      Precondition.NotEmpty(p_GroupName, () => p_GroupName);
      
      const string t_ExceptionMessageTemplate = "Could not infer a unique ID for \"{0}\" since \"{1}\" is null. Use the AldevelDynamicPlaceholder overload with an explicit unique ID.";
      
      // Both checks come before Rendering.UniqueId is read, so a missing context gives a message
      // that names the null part and points to the explicit-id overload.
      if (Sitecore.Mvc.Presentation.RenderingContext.CurrentOrNull == null)
        throw new NullReferenceException(string.Format(t_ExceptionMessageTemplate, p_GroupName, "RenderingContext.Current"));
      if (Sitecore.Mvc.Presentation.RenderingContext.Current.Rendering == null)
        throw new NullReferenceException(string.Format(t_ExceptionMessageTemplate, p_GroupName, "RenderingContext.Current.Rendering"));

      var t_RenderingGuid = Sitecore.Mvc.Presentation.RenderingContext.Current.Rendering.UniqueId;
      // The legacy form uses the full default GUID string. The newer form keeps the first 8 hex
      // digits of the "n" format, so a GUID starting "28e35078" gives "aldevel28e35078". Changing
      // this setting changes every generated key, and content saved under the old keys no longer
      // matches.
      var t_PlaceHolderUniqueId = s_AldevelSettings.UseLegacyDynamicPlaceholderId ?
        t_RenderingGuid.ToString() :
        "aldevel" + t_RenderingGuid.ToString("n").Substring(0, 8);

      return p_SitecoreHelper.Placeholder(string.Format("{0}_dynamic_{1}", p_GroupName, t_PlaceHolderUniqueId));
    }

    /// <summary>
    /// Permit to get visitor identification if <see cref="Aldevel.Framework.IAldevelSettings.XdbEnabled"/> is true using the VisitorIdentificationProviderTypeHandler.
    /// </summary>
    /// <param name="p_SitecoreHelper">The Sitecore Helper</param>
    /// <returns>The HTML string containing the visitor identification code</returns>
    public static HtmlString VisitorIdentification(this SitecoreHelper p_SitecoreHelper)
    {
      // When xDB is off, an empty HtmlString is returned and no control is created.
      return s_AldevelSettings.XdbEnabled
               ? new HtmlString(HtmlUtil.RenderControl(s_VisitorIdentificationProviderTypeHandler.CreateInstance(s_SitecoreFeatureResolver, null)))
               : new HtmlString("");
    }

    private static readonly IAldevelSettings s_AldevelSettings;
    private static readonly ISitecoreFeaturesResolver s_SitecoreFeatureResolver;
    private static readonly ICreateInstanceTypeHandler<WebControl> s_VisitorIdentificationProviderTypeHandler;
  }
}
