/*
 * Exposes the Sitecore ClientCommand produced by a client response call.
 */
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.Framework.Utils
{
  public interface IClientCommand
  {
    ClientCommand ClientCommand { get; }
  }
}
