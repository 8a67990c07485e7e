/*
 * Gives the name and number of one item version.
 */
namespace Aldevel.Framework.Items
{
  public interface IVersion
  {
    string Name { get; }

    int Number { get; }
  }
}
