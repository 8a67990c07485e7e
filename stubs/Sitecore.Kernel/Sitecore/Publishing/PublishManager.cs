// Stand-in for the host's Sitecore.Publishing.PublishManager: publishes a source database (master) to targets (web) by copying its items; the publish runs at once, so WaitFor returns at once.
using System.Linq;
using Sitecore.Data;
using Sitecore.Events;
using Sitecore.Globalization;

namespace Sitecore.Publishing
{
    public static class PublishManager
    {
        /// <summary>Makes each target hold a copy of every item of the source, and no other item; raises publish:end.</summary>
        public static Handle Republish(Database source, Database[] targets, Language[] languages)
        {
            var items = source.GetAllItems(Context.Language).ToList();
            foreach (var target in targets)
            {
                var sourceIds = items.Select(item => item.ID).ToList();
                foreach (var stale in target.GetAllItems(Context.Language).Where(item => !sourceIds.Contains(item.ID)).ToList())
                {
                    target.RemoveItem(stale.ID);
                }
                items.ForEach(item => item.CopyTo(target));
                Event.RaiseEvent("publish:end", target.Name);
            }
            return new Handle();
        }

        /// <summary>The stand-in keeps no publish dates, so a smart publish copies every item too.</summary>
        public static Handle PublishSmart(Database source, Database[] targets, Language[] languages)
        {
            return Republish(source, targets, languages);
        }

        public static bool WaitFor(Handle handle)
        {
            return true;
        }
    }
}
