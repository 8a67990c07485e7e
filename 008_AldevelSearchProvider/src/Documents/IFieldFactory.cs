/*
 * Declares a single parameterless method returning an ITrackingField.
 */
using Aldevel.Framework.Fields.Analytics;

namespace Aldevel.SearchProvider.Documents
{
  public interface IFieldFactory
  {
    ITrackingField GetTrackingField();
  }
}
