/*
 * Adapts a Sitecore CommandContext to ICommandContext by wrapping its items as IItem and passing
 * its parameter collection through unchanged.
 */
#region using

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Shell.Framework.Commands;

#endregion

namespace Aldevel.Framework.Utils
{
  public class CommandContextWrapper : ICommandContext
  {
    private readonly CommandContext m_CommandContext;

    public IEnumerable<IItem> Items
    {
      // The Select is lazy, so each enumeration builds new ItemWrapper objects over whatever the
      // context's item array holds at that time.
      get { return m_CommandContext.Items.Select(item => new ItemWrapper(item)); }
    }

    public NameValueCollection Parameters
    {
      get { return m_CommandContext.Parameters; }
    }

    public CommandContextWrapper(CommandContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      m_CommandContext = p_Context;
    }
  }
}
