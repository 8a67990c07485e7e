/*
 * Thin thread abstraction with a background flag, started with or without an argument.
 */
namespace Aldevel.Framework.Threads
{
  public interface IThread
  {
    bool IsBackground { get; set; }

    void Start();

    void Start(object p_Arguments);
  }
}
