/*
 * Takes the first parameter out of Sitecore event arguments, treats it as a Sitecore item and
 * returns it wrapped as an IItem.
 */
namespace Aldevel.Framework.Items
{
    using System;

    public class EventWrapper : IEvent
    {
        public IItem GetItem(EventArgs p_Args)
        {            
            return new ItemWrapper(global::Sitecore.Events.Event.ExtractParameter(p_Args, 0) as global::Sitecore.Data.Items.Item);
        }
    }
}
