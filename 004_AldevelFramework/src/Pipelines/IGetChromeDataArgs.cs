/*
 * Arguments for getting chrome data: the chrome type, the item, the chrome data and custom data.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Pipelines
{
  public interface IGetChromeDataArgs
  {
    IChromeData ChromeData { get; }
    IDictionary<string, object> CustomData { get; }
    string ChromeType { get; }
    IItem Item { get; }
  }
}
