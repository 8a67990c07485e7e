/*
 * Builds the error texts the web service sends back. Each method fills its argument, if it has
 * one, into a fixed English sentence with string.Format, so the wording of every error sits in one
 * place.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Messages
{
    /// <summary>
    /// Texts of the errors the web service reports to its caller.
    /// </summary>
    public static class SitecoreWebServiceMessage
    {
        /// <summary>
        /// A null name gives empty quotes, because string.Format writes a null argument as an empty
        /// string: SiteNotFound(null) returns "The site '' was not found."
        /// </summary>
        public static string SiteNotFound(string p_SiteName)
        {
            return string.Format("The site '{0}' was not found.", p_SiteName);
        }

        public static string DatabaseNotFound(string p_DatabaseName)
        {
            return string.Format("The database '{0}' was not found.", p_DatabaseName);
        }

        /// <summary>
        /// The number uses the default integer format, so VersionNotFound(3) returns "The version
        /// '3' was not found."
        /// </summary>
        public static string VersionNotFound(int p_Version)
        {
            return string.Format("The version '{0}' was not found.", p_Version);
        }

        public static string LanguageNotFound(string p_Language)
        {
            return string.Format("The language '{0}' was not found.", p_Language);
        }

        /// <summary>
        /// One text covers both a missing item and a denied one, so the caller cannot tell the two
        /// cases apart from the message.
        /// </summary>
        public static string ItemNotFoundOrAccessDenied(string p_ItemIdentifier)
        {
            return string.Format("The item '{0}' was not found or access to it is denied.", p_ItemIdentifier);
        }

        public static string NotAMediaItem(string p_ItemId)
        {
            return string.Format("The item '{0}' is not a media item.", p_ItemId);
        }

        public static string HistoryEngineNotConfigured(string p_DatabaseName)
        {
            return string.Format("The history engine of the database '{0}' is not configured.", p_DatabaseName);
        }

        public static string DomainNotFound(string p_DomainName)
        {
            return string.Format("The domain '{0}' was not found.", p_DomainName);
        }

        public static string RoleNotFound(string p_RoleName)
        {
            return string.Format("The role '{0}' was not found.", p_RoleName);
        }

        /// <summary>
        /// This reports roles that could not be read for the domain, not a missing domain, which
        /// DomainNotFound covers.
        /// </summary>
        public static string RolesContainingAnonymousNotFound(string p_DomainName)
        {
            return string.Format("The roles containing the anonymous user of the domain '{0}' could not be read.", p_DomainName);
        }

        public static string UserNotFound(string p_UserName)
        {
            return string.Format("The user '{0}' was not found.", p_UserName);
        }

        public static string InvalidCredential()
        {
            return "The credentials are invalid.";
        }

        public static string NoCredentialsProvided()
        {
            return "No credentials were provided.";
        }
    }
}
