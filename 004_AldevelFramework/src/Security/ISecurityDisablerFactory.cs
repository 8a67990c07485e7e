/*
 * Produces an ISecurityDisabler through a single factory method.
 */
namespace Aldevel.Framework.Security
{
  public interface ISecurityDisablerFactory
  {
    ISecurityDisabler CreateSecurityDisabler();
  }
}
