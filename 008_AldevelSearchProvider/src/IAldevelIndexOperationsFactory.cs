
/*
 * Declares one parameterless method returning an IAldevelIndexOperations instance.
 */
namespace Aldevel.SearchProvider
{
  public interface IAldevelIndexOperationsFactory
  {
    IAldevelIndexOperations CreateAldevelIndexOperations();
  }
}
