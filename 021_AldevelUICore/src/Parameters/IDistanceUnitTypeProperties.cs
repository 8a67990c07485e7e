namespace Aldevel.UI.Core.Parameters
{
    /// <summary>
    /// A null ConversionFactor means the unit supplies no conversion to meters; a factor of 1000,
    /// for example, turns 2 units into 2000 meters.
    /// </summary>
    public interface IDistanceUnitTypeProperties
    {
        #region Properties

        /// <summary>
        /// Gets the name displayed for the unit.
        /// </summary>
        /// <value>The name of the displayed for the unit.</value>
        string DisplayName { get; }

        /// <summary>
        /// Gets the conversion factor of the unit.
        /// Distance in your unit * <see cref="DistanceUnitTypeTools.ConversionFactor"/>  = Distance in meters.
        /// </summary>
        /// <value>The distance conversion factor.</value>
        int? ConversionFactor { get; }

        #endregion
    }
}
