/*
 * Abstraction that produces the handler used to read and write multi-value fields.
 */
namespace Aldevel.SearchProvider.Rest.Handlers
{
  public interface IMultiValueFieldHandlerFactory
  {
    IMultiValueFieldHandler CreateHandler();
  }
}
