/*
 * Error code strings for the configuration service, grouped by area into activation, licensing and
 * provisioning. Each value is spelled the same as its constant name.
 */
namespace Aldevel.Service.Api.ConfigServiceBase
{
    internal static class ApiErrorCodes
    {
        internal static class Activation
        {
            /// <summary>
            /// Same string that ConfigurationFilesRenamer passes literally when it refuses
            /// activation.
            /// </summary>
            public const string ALREADY_ACTIVATED = "INSTANCE_ALREADY_ACTIVATED";
            public const string INVALID_BODY_INDEXING = "INVALID_BODY_INDEXING";
            public const string INVALID_ORGANIZATION_TYPE = "INVALID_ORGANIZATION_TYPE";
            /// <summary>
            /// Same string as the code SecurityProviderCreationDeniedException sets itself.
            /// </summary>
            public const string INVALID_NUMBER_OF_SECURITY_PROVIDERS = "INVALID_NUMBER_OF_SECURITY_PROVIDERS";
            public const string MISSING_ORGANIZATION_INFORMATION = "MISSING_ORGANIZATION_INFORMATION";
            public const string MISSING_SITECORE_CREDENTIALS = "MISSING_SITECORE_CREDENTIALS";
            /// <summary>
            /// Same string as the code OrganizationNotConfiguredException sets itself.
            /// </summary>
            public const string ORGANIZATION_NOT_CONFIGURED = "ORGANIZATION_NOT_CONFIGURED";
        }

        internal static class Licensing
        {
            public const string UNABLE_TO_UPDATE_LICENSE = "UNABLE_TO_UPDATE_LICENSE";
            public const string UNABLE_TO_FETCH_LICENSE = "UNABLE_TO_FETCH_LICENSE";
        }

        internal static class Provisioning
        {
            public const string CANNOT_PROVISION_ORGANIZATION = "CANNOT_PROVISION_ORGANIZATION";
        }
    }
}
