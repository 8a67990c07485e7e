/*
 * Base model that also yields page view custom metadata as a JavaScript string.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IPageViewAnalyticsModel : IBaseModel
  {
    string GetJavaScriptPageViewCustomMetadata();
  }
}
