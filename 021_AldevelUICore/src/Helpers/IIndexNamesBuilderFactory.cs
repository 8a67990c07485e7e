/*
 * Declares a lookup that turns an index name into the framework's index names builder for that
 * index.
 */
using System;

namespace Aldevel.UI.Core.Helpers
{
  [Obsolete("Use \"Aldevel.SearchProviderBase.IIndexNamesBuilderFactory\" instead.")]
  public interface IIndexNamesBuilderFactory
  {
    Framework.Configuration.IIndexNamesBuilder GetIndexNamesBuilder(string p_IndexName);
  }
}
