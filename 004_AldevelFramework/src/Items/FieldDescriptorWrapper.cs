/*
 * Wraps a Sitecore FieldDescriptor, built either directly or from an item and a field name, and
 * exposes its field ID and its value.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;

namespace Aldevel.Framework.Items
{
    public class FieldDescriptorWrapper : IFieldDescriptor
    {
        public FieldDescriptor FieldDescriptor { get; private set; }

        public ID FieldID
        {
            get
            {
                return FieldDescriptor.FieldID;
            }
        }

        public string Value
        {
            get
            {
                return FieldDescriptor.Value;
            }
            set
            {
                // A null assignment is ignored, so the descriptor keeps its previous value. An
                // empty string still overwrites it.
                if (value != null)
                {
                    FieldDescriptor.Value = value;
                }
            }
        }

        public FieldDescriptorWrapper(FieldDescriptor p_FieldDescriptor)
        {
            Precondition.NotNull(p_FieldDescriptor, () => () => p_FieldDescriptor);

            FieldDescriptor = p_FieldDescriptor;
        }

        /// <summary>
        /// Builds the descriptor from the wrapped item's underlying Sitecore item, then runs the
        /// main constructor's null check on that descriptor.
        /// </summary>
        public FieldDescriptorWrapper(IItem p_Item, string p_Name) : this(new FieldDescriptor(p_Item.SitecoreItem, p_Name))
        {
        }
    }
}
