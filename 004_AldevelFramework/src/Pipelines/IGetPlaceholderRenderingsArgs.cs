/*
 * Arguments for getting a placeholder's renderings. The placeholder key, device ID, content
 * database, layout definition and options are read-only, while HasPlaceholderSettings and
 * PlaceholderRenderings can be set by processors.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Sitecore.Data;

namespace Aldevel.Framework.Pipelines
{
  public interface IGetPlaceholderRenderingsArgs
  {
    string PlaceholderKey { get; }
    ID DeviceId { get; }
    IDatabaseWrapper ContentDatabase { get; }
    IDictionary<string, object> CustomData { get; }
    string LayoutDefinition { get; }
    bool HasPlaceholderSettings { get; set; }
    IEnumerable<IItem> PlaceholderRenderings { get; set; }
    ISelectRenderingOptions Options { get; }
  }
}
