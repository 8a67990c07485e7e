using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Data.Fields;

namespace Aldevel.Framework.Fields
{
    /// <summary>
    /// Wrapper for Sitecore Layout fields.
    /// </summary>
    public class LayoutFieldWrapper : ILayoutField
    {
        #region ILayoutField Members

        /// <summary>
        /// Gets LayoutField value out of an item field object. 
        /// </summary>
        /// <param name="p_ItemField">The item field.</param>
        /// <returns>The field value.</returns>
        public string GetFieldValue(IItemField p_ItemField)
        {
            // Reads through LayoutField so the value comes from the layout field handling, not the
            // raw stored string.
            Precondition.NotNull(p_ItemField, () => p_ItemField);
            return LayoutField.GetFieldValue(p_ItemField.SitecoreField);
        }

        /// <summary>
        /// Sets the LayoutField value to the provided item field.
        /// </summary>
        /// <param name="p_ItemField">The p_ item field.</param>
        /// <param name="p_Value">The p_ value.</param>
        public void SetFieldValue(IItemField p_ItemField, string p_Value)
        {
            Precondition.NotNull(p_ItemField, () => p_ItemField);
            // An empty value is rejected, so this wrapper cannot clear a layout.
            Precondition.NotEmpty(p_Value, () => p_Value);
            // Writing goes through LayoutField.SetFieldValue, not a raw assignment to the field.
            LayoutField.SetFieldValue(p_ItemField.SitecoreField, p_Value);
        }

        #endregion
    }
}
