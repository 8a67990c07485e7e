using Aldevel.Framework.Items;

namespace Aldevel.Framework.Utils
{
  // As often as possible, we want to avoid directly accessing the chromeContext and focus instead on having some interface logic.
  // Problem: ChromeContext is static, so it is not easy to mock.
  public interface IChromeContext
  {
    /// <summary>
    /// Gets the layout of an item.
    /// </summary>
    string GetLayout(IItem p_Item);
  }
}
