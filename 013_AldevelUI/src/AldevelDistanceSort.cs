/*
 * Makes the inherited sort control sort by distance, setting the model's type once the base load
 * finishes.
 */
using System;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelDistanceSort : AldevelSort
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Model.Type = SortType.Distance;
        }
    }
}
