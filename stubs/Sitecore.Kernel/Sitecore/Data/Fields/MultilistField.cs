// Stand-in for the host's Sitecore.Data.Fields.MultilistField: item IDs joined by "|".
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class MultilistField : DelimitedField
    {
        public MultilistField(Field innerField) : base(innerField, '|')
        {
        }

        /// <summary>The listed items the field's database holds, in the field's language.</summary>
        public Item[] GetItems()
        {
            return Items.Where(ID.IsID).Select(id => InnerField.Item.Database.GetItem(ID.Parse(id), InnerField.Language)).Where(item => item != null).ToArray();
        }
    }
}
