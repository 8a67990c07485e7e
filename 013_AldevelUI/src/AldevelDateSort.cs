/*
 * Turns the inherited sort control into a date sort by setting the model's type to Date after the
 * base load.
 */
using System;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelDateSort : AldevelSort
    {
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            Model.Type = SortType.Date;
        }
    }
}
