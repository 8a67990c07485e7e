using System;
using Sitecore.Data;

namespace Aldevel.UI.Rules.Conditions.Items
{
    /// <summary>
    /// Condition to test the item ID. This condition will migrate to <see cref="WhenField{T}"/> upon
    /// load of rules (See Aldevel.UI.Rules.Conditions.Wrappers.ConditionFactory)
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class ItemIdCondition<TContext> : StringFieldCondition<TContext>
        where TContext : Sitecore.Rules.RuleContext
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="ItemIdCondition{TContext}"/> class.
        /// </summary>
        public ItemIdCondition() : this(new SitecoreLocalizedStringFetcher(), new Helpers.SitecoreHelper())
        {
        }
        
        /// <summary>
        /// Initialize a new instance of the <see cref="ItemIdCondition{TContext}"/> class.
        /// </summary>
        /// <param name="p_LocalizedStringFetcher"></param>
        /// <param name="p_SitecoreHelper"></param>
        public ItemIdCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, Helpers.ISitecoreHelper p_SitecoreHelper) : base(p_LocalizedStringFetcher, p_SitecoreHelper)
        {
            // This assignment runs after the base constructor, so "_id" replaces any field name
            // the base set.
            this.FieldName = "_id";
        }

        /// <summary>
        /// Return the formatted value. This method is used to support searching for short ID
        /// </summary>
        /// <returns></returns>
        protected override string GetFormattedValue()
        {
            var value = base.GetFormattedValue();

            ShortID shortID;
            // A value that parses as a ShortID is replaced by ShortID's own string form. A value
            // that does not parse is returned unchanged.
            if (ShortID.TryParse(value, out shortID))
            {
                value = shortID.ToString();
            }

            return value;
        }
    }
}
