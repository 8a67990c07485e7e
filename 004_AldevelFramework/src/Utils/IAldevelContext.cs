/*
 * Flags the current Aldevel context: whether code runs inside a computed field or renders a quick
 * view.
 */
namespace Aldevel.Framework.Utils
{
  public interface IAldevelContext
  {
    bool IsInComputedField { get; }

    bool IsRenderingQuickView { get; }
  }
}
