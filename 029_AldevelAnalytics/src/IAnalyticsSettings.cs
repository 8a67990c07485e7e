namespace Aldevel.Analytics
{
    /// <summary>
    ///     A way to retrieve or set analytics settings.
    /// </summary>
    public interface IAnalyticsSettings
    {
        /// <summary>
        ///     Whether or not analytics are enabled.
        /// </summary>
        bool Enabled { get; }

    }
}
