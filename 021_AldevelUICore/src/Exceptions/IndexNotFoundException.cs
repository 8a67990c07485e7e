/*
 * Keeps an exception type under the UI namespace whose constructors only forward to the framework
 * exception it derives from.
 */
using System;

namespace Aldevel.UI.Core.Exceptions
{
  [Obsolete("Use \"Aldevel.Framework.Exceptions.IndexNotFoundException\" instead.")]
  public class IndexNotFoundException : Framework.Exceptions.IndexNotFoundException
  {
    public IndexNotFoundException()
    {
    }

    public IndexNotFoundException(string p_Message)
      : base(p_Message)
    {
    }
  }
}
