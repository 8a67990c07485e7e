/*
 * Carries the items and the name/value parameters a command receives.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Utils
{
  public interface ICommandContext
  {
    IEnumerable<IItem> Items { get; }

    NameValueCollection Parameters { get; }
  }
}
