/*
 * Declares getting an IIndexNamesBuilder for a given index name.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider
{
  public interface IIndexNamesBuilderFactory
  {
    IIndexNamesBuilder GetIndexNamesBuilder(string p_IndexName);
  }
}
