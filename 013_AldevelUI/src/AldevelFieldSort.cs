/*
 * Turns the inherited sort control into a field sort by setting the model's type to Field after
 * the base load.
 */
using System;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelFieldSort : AldevelSort
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Model.Type = SortType.Field;
        }
    }
}
