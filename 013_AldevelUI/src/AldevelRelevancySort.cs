/*
 * Makes the inherited sort control sort by relevancy, setting the model's type after the base
 * load.
 */
using System;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelRelevancySort : AldevelSort
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Model.Type = SortType.Relevancy;
        }
    }
}
