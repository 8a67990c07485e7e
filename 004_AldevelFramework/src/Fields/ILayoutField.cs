/*
 * Reads and writes a layout field's string value through an IItemField.
 */
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Fields
{
    public interface ILayoutField
    {
        string GetFieldValue(IItemField p_ItemField);
        void SetFieldValue(IItemField p_ItemField, string p_Value);
    }
}
