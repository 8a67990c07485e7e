using System;
using System.Collections.Generic;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models
{
  /// <summary>
  /// The model contract for UserContext renderings.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IUserContextModel : IBaseModel
  {
    /// <summary>
    /// Returns the key and value pairs; the JavaScript variant is the same context serialized for
    /// the page.
    /// </summary>
    IDictionary<string, string> GetContext();
    string GetJavaScriptContext();
  }
}
