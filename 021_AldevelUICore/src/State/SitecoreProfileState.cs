/*
 * Name and selection flag for one profile in a profile list.
 */
namespace Aldevel.UI.Core.State
{
    public class SitecoreProfileState
    {
        public string Name { get; set; }
        public bool Selected { get; set; }
    }
}
