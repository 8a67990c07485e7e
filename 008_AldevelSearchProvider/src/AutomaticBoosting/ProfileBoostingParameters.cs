namespace Aldevel.SearchProvider.AutomaticBoosting
{
  /// <summary>
  /// The automatic boosting values chosen for one profile, each a percentage.
  /// </summary>
  public class ProfileBoostingParameters
  {
    public double BoostingInfluence { get; set; }

    public double BoostingWeightRange { get; set; }

    public double DominantKeysBoostingInfluence { get; set; }
  }
}
