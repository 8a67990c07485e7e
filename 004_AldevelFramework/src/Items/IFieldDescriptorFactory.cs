/*
 * Builds a field descriptor for a named field of a given item.
 */
namespace Aldevel.Framework.Items
{
  public interface IFieldDescriptorFactory
  {
    IFieldDescriptor GetFieldDescriptor(IItem p_Item, string p_FieldName);
  }
}
