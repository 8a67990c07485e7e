/*
 * Obsolete contract that maps a Sitecore field name to an Aldevel field name, with an overload
 * choosing prefix use.
 */
using System;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IAldevelFieldTranslator
  {
    string ToAldevelFieldName(string p_SitecoreField);

    string ToAldevelFieldName(string p_SitecoreField, bool p_UsePrefix);
  }
}
