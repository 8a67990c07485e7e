/*
 * Generic holder that pairs a raw string-to-string property map with a typed properties object of
 * type T.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.ModelProperties;

namespace Aldevel.UI.Components.Models
{
  public class SubModelProperties<T> : IModelWithProperties<T>, IModelWithRawProperties where T : class, IModelProperties, new()
  {
    public IDictionary<string, string> RawProperties { get; set; }

    public T Properties { get; set; }
  }
}
