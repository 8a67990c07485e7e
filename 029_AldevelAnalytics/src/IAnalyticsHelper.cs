namespace Aldevel.Analytics
{
    /// <summary>
    ///     Provides convenience methods for concepts related to analytics.
    /// </summary>
    public interface IAnalyticsHelper
    {
        /// <summary>
        ///     Whether or not analytics are enabled.
        /// </summary>
        bool AreAnalyticsEnabled();

        /// <summary>
        /// Gets the number of results as text.
        /// </summary>
        /// <param name="p_NumberOfResults">The number of results.</param>
        string GetNumberOfResultsAsText(int p_NumberOfResults);
    }
}
