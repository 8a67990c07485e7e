using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Organizations
{
	/// <summary>
	/// Represents an Organization content limits.
	/// </summary>
	public class OrganizationContentLimits : AbstractCloudObject
	{
		/// <summary>
		/// Defines the property name for the max file size.
		/// </summary>
		public const string PUSH_API_FILE_SIZE_LIMIT_PARAMETER_NAME = "PushApiFileSizeLimit";

		/// <summary>
		/// Defines the property name for the max number of relationship per day by push api.
		/// </summary>
		public const string PUSH_API_MAX_DAILY_RELATIONSHIP_LIMIT_PARAMETER_NAME = "pushApiMaximumDailyRelationshipLimit";

		/// <summary>
		/// Defines the property name for the max number of documents per day by push api.
		/// </summary>
		public const string PUSH_API_MAX_DAILY_DOCUMENT_LIMIT_PARAMETER_NAME = "pushApiMaximumDailyDocumentLimit";

		/// <summary>
		/// Defines the property name for the max number of mapping per source.
		/// </summary>
		public const string MAPPING_PER_SOURCE_LIMIT_PARAMETER_NAME = "numberOfMappingPerSourcesLimit";

		/// <summary>
		/// Defines the property name for the max number of extensions for the license.
		/// </summary>
		public const string LICENSE_EXTENSIONS_LIMIT_PARAMETER_NAME = "licenseExtensionsLimit";

		/// <summary>
		/// Defines the property name for the max number of extensions per source.
		/// </summary>
		public const string EXTENSIONS_PER_SOURCE_LIMIT_PARAMETER_NAME = "numberOfExtensionsPerSourceLimit";

		/// <summary>
		/// Defines the property name for the max number of documents.
		/// </summary>
		public const string DOCUMENTS_LIMIT_PARAMETER_NAME = "numberOfDocumentsLimit";

		/// <summary>
		/// Defines the property name for the max number of security providers.
		/// </summary>
		public const string SECURITY_PROVIDERS_LIMIT_PARAMETER_NAME = "numberOfSecurityProvidersLimit";

		/// <summary>
		/// Defines the property name for the max number of sources.
		/// </summary>
		public const string SOURCES_LIMIT_PARAMETER_NAME = "numberOfSourcesLimit";

		/// <summary>
		/// Defines the property name for the max number of fields.
		/// </summary>
		public const string FIELDS_LIMIT_PARAMETER_NAME = "numberOfFieldsLimit";

		/// <summary>
		/// An organization content limits file size limit.
		/// </summary>
		public OrganizationContentLimitsDetails PushApiFileSizeLimit
		{
			// The null is cast so that the generic GetProperty call resolves to
			// OrganizationContentLimitsDetails; an untyped null gives the compiler no type to
			// infer. The second argument is the default, so a limit the store does not hold reads
			// as null, and callers must check for null before reading used or maximum values.
			get { return GetProperty(PUSH_API_FILE_SIZE_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			// Writes under the same key the getter reads. Keep the constant shared so that a value
			// set here is the one read back.
			set { SetProperty(PUSH_API_FILE_SIZE_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Organization content limits used and maximum number of relationships per day by the Push API. 
		/// </summary>
		public OrganizationContentLimitsDetails PushApiMaximumDailyRelationshipLimit
		{
			// Reads as null when the store has no daily relationship limit. The cast fixes the
			// generic type, as for the file size limit.
			get { return GetProperty(PUSH_API_MAX_DAILY_RELATIONSHIP_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			// The value is kept under the camel-case key defined above.
			set { SetProperty(PUSH_API_MAX_DAILY_RELATIONSHIP_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Organization content limits used and maximum number of documents per day by the Push API. 
		/// </summary>
		public OrganizationContentLimitsDetails PushApiMaximumDailyDocumentLimit
		{
			// Reads as null when the store has no daily document limit. Callers must not assume
			// the value is present.
			get { return GetProperty(PUSH_API_MAX_DAILY_DOCUMENT_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(PUSH_API_MAX_DAILY_DOCUMENT_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the mapping per source limits.
		/// </summary>
		public OrganizationContentLimitsDetails NumberOfMappingPerSourcesLimit
		{
			// Reads as null when the store has no mapping-per-source limit.
			get { return GetProperty(MAPPING_PER_SOURCE_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(MAPPING_PER_SOURCE_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the license extensions limit.
		/// </summary>
		public OrganizationContentLimitsDetails LicenseExtensionsLimit
		{
			// Reads as null when the store has no license extensions limit.
			get { return GetProperty(LICENSE_EXTENSIONS_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(LICENSE_EXTENSIONS_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the extensions per source limit.
		/// </summary>
		public OrganizationContentLimitsDetails NumberOfExtensionsPerSourceLimit
		{
			// Reads as null when the store has no extensions-per-source limit.
			get { return GetProperty(EXTENSIONS_PER_SOURCE_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(EXTENSIONS_PER_SOURCE_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the document limits.
		/// </summary>
		public OrganizationContentLimitsDetails NumberOfDocumentsLimit
		{
			// Reads as null when the store has no document count limit.
			get { return GetProperty(DOCUMENTS_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(DOCUMENTS_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the number of security providers limits.
		/// </summary>
		public OrganizationContentLimitsDetails NumberOfSecurityProvidersLimit
		{
			// Reads as null when the store has no security provider limit.
			get { return GetProperty(SECURITY_PROVIDERS_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(SECURITY_PROVIDERS_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the number of sources.
		/// </summary>
		public OrganizationContentLimitsDetails NumberOfSourcesLimit
		{
			// Reads as null when the store has no source count limit.
			get { return GetProperty(SOURCES_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			set { SetProperty(SOURCES_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the Number of fields limits.
		/// </summary>
		public OrganizationContentLimitsDetails NumberOfFieldsLimit
		{
			// Reads as null when the store has no field count limit.
			get { return GetProperty(FIELDS_LIMIT_PARAMETER_NAME, (OrganizationContentLimitsDetails)null); }
			// Every limit property follows this pattern. Adding a limit needs a new key constant,
			// a getter with a typed null default and a setter using the same key.
			set { SetProperty(FIELDS_LIMIT_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OrganizationContentLimits"/> class.
		/// </summary>
		public OrganizationContentLimits()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OrganizationContentLimits"/> class using a dictionary containing
		/// the values to use.
		/// </summary>
		/// <param name="p_Dictionary">The source dictionary</param>
		public OrganizationContentLimits(Dictionary<string, object> p_Dictionary)
			: base(p_Dictionary)
		{
		}
	}
}
