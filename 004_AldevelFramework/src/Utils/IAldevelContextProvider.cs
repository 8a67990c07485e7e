/*
 * Returns the IAldevelContext for the current execution.
 */
namespace Aldevel.Framework.Utils
{
  public interface IAldevelContextProvider
  {
    IAldevelContext GetCurrent();
  }
}
