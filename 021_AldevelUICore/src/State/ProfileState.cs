/*
 * Profile state extended with three boosting settings, each kept as a string.
 */
namespace Aldevel.UI.Core.State
{
    public class ProfileState : SitecoreProfileState
    {
        public string BoostingInfluence { get; set; }
        public string BoostingWeightRange { get; set; }
        public string DominantKeysBoostingInfluence { get; set; }
    }
}
