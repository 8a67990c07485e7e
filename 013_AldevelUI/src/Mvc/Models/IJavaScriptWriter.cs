/*
 * Contract that turns a T instance into a JavaScript object string; the in modifier makes T
 * contravariant.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IJavaScriptWriter<in T>
  {
    string GetJavaScriptObject(T p_Instance);
  }
}
