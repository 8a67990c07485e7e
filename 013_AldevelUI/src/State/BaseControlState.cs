/*
 * Base for control state objects; each subclass constructor sets Version.
 */
using System;

namespace Aldevel.UI.State
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class BaseControlState
	{
		protected int Version { get; set; }
	}
}
