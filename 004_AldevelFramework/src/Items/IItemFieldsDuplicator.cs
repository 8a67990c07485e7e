/*
 * Copies field values from a source item onto a target item.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemFieldsDuplicator
  {
    void CopyAllFieldsFromItemToTarget( IItem p_Source, IItem p_Target );
  }
}
