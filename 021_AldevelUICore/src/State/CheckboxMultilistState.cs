/*
 * Holds the selected item entries of a checkbox multilist control; the list starts empty and the
 * version is set to 1.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Core.State
{
    public class CheckboxMultilistState : BaseControlState
    {
        private const int VERSION = 1;

        public List<string> SelectedItems { get; set; }

        public CheckboxMultilistState()
        {
            SelectedItems = new List<string>();
            Version = VERSION;
        }
    }
}
