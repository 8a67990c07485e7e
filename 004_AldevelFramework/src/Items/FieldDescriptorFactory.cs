/*
 * Creates FieldDescriptorWrapper instances for a named field of an item, rejecting a null item or
 * an empty field name before construction.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    public class FieldDescriptorFactory : IFieldDescriptorFactory
    {
        public IFieldDescriptor GetFieldDescriptor(IItem p_Item, string p_FieldName)
        {
            Precondition.NotNull(p_Item, () => () => p_Item);
            Precondition.NotEmpty(p_FieldName, () => () => p_FieldName);

            return new FieldDescriptorWrapper(p_Item, p_FieldName);
        }
    }
}
