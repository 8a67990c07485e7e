/*
 * Stores which entries of a checkbox multilist are selected; the list starts empty, not null, and
 * Version is set to 1.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.UI.State
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class CheckboxMultilistState : BaseControlState
	{
		private const int VERSION = 1;

		public CheckboxMultilistState()
		{
			SelectedItems = new List<string>();
			Version = VERSION;
		}

		public List<string> SelectedItems { get; set; }
	}
}
