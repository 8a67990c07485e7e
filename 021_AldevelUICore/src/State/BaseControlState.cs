/*
 * Base for control state classes, carrying a version number that only subclasses can set.
 */
namespace Aldevel.UI.Core.State
{
    public class BaseControlState
    {
        protected int Version { get; set; }
    }
}
