namespace Aldevel.Framework.Items
{
    using CNL;
    using System;

    /// <summary>
    ///     Wrapper for Sitecore EditContext.
    /// </summary>
    public class EditContextWrapper : IDisposable
    {
        private readonly IItem m_Item;

        /// <summary>Initializes a new instance of the <see cref="EditContextWrapper" /> class.</summary>
        /// <param name="p_Item">The item.</param>
        public EditContextWrapper(IItem p_Item)
        {
            Precondition.NotNull(p_Item, () => () => p_Item);

            m_Item = p_Item;
            // Editing begins as soon as the wrapper exists.
            m_Item.BeginEdit();
        }

        public void Dispose()
        {
            m_Item.EndEdit();
        }
    }
}
