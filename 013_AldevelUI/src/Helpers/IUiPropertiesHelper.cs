/*
 * Obsolete contract returning the culture name that the Aldevel UI supports.
 */
using System;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IUiPropertiesHelper
  {
     string GetAldevelUiSupportedCultureName();
  }
}
