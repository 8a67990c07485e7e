namespace Aldevel.Framework.Events
{
    /// <summary>
    /// Event names raised through IEventManager.
    /// </summary>
    public static class AldevelEvents
    {
        /// <summary>
        /// The values are colon-separated names of the form aldevel:area:action.
        /// </summary>
        public const string CLOUD_CONNECTION_CHANGED = "aldevel:config:cloudConnectionChanged";

        public const string INDEXING_AFTER_SETUP_REQUIREMENTS = "aldevel:indexing:afterSetupRequirements";
    }
}
