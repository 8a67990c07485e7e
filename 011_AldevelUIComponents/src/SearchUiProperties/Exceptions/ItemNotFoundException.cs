/*
 * Exception for an item that was not found; the message quotes the requested ID.
 */
using Aldevel.Framework.Exceptions;

namespace Aldevel.UI.Components.SearchUiProperties.Exceptions
{
  public class ItemNotFoundException : AldevelSearchProviderException
  {
    public ItemNotFoundException(string p_ItemId)
      : base(string.Format("Expected an item with the ID \"{0}\".", p_ItemId))
    {
      // Nothing to do.
    }
  }
}
