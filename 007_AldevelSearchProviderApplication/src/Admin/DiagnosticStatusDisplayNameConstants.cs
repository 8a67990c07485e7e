/*
 * Display names for the components listed in the diagnostic status section, kept in one place so
 * each component is always labelled the same way wherever it appears.
 */
namespace Aldevel.SearchProvider.Applications.Admin
{
	public static class DiagnosticStatusDisplayNameConstants
	{
		#region Constants

		public const string ADMIN_SERVICE = "Admin Service";
		public const string CES = "Aldevel Enterprise Search";
		public const string REST_ENDPOINT = "Aldevel Search REST Endpoint";
		public const string SEARCH_SERVICE = "Aldevel Search Web Service";
		public const string SECURITY_SERVICE = "Aldevel Security Service";
		public const string SECURITY_PROVIDER = "Aldevel Security Provider";
		public const string RABBITMQ = "RabbitMQ";
		public const string SITECORE_CONFIG = "Sitecore's Configuration";
        public const string PIPELINES = "Aldevel Pipeline Names Configuration";

		#endregion
	}
}
