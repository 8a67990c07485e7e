/*
 * Produces field usage figures for the admin view model. These are the number of distinct field
 * names across the Aldevel search indexes and, only under a cloud-only license, the organization's
 * field count from the cloud platform and the license's field limit. Field handler utilities are
 * built once, lazily, into a dictionary keyed by index name on the first lookup, and reused on
 * every later call. Each count fetches the index list again and looks up its names in that
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;
using static Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.AldevelDiagnosticPageInfo;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.SearchProvider.Applications.Admin
{
	/// <summary>
	/// Counts the distinct field names configured across all Aldevel indexes and, for cloud-only
	/// licenses, the organization's field count and limit.
	/// </summary>
	public class FieldUsageRetriever : IFieldUsageRetriever
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
		private readonly ILicenseManager m_LicenseManager;
		/// <summary>
		/// The default Lazy constructor runs the factory once, even under concurrent first access.
		/// ToDictionary throws if two indexes share a name.
		/// </summary>
		private readonly Lazy<Dictionary<string, IFieldsHandlerUtility>> m_FieldsHandlerUtilitiesByIndex;

		public FieldUsageRetriever(
			ICloudPlatformClient p_CloudPlatformClient )
			: this( p_CloudPlatformClient, new AldevelIndexFetcher(), LicenseManagerSingleton.LicenseManager, new FieldsHandlerUtilityFactory() )
		{
		}

		// Constructor for testing
		internal FieldUsageRetriever(
			ICloudPlatformClient p_CloudPlatformClient,
			IAldevelIndexFetcher p_AldevelIndexFetcher,
			ILicenseManager p_LicenseManager,
			IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory )
		{
			Precondition.NotNull( p_CloudPlatformClient, () => p_CloudPlatformClient );
			Precondition.NotNull( p_AldevelIndexFetcher, () => p_AldevelIndexFetcher );
			Precondition.NotNull( p_LicenseManager, () => p_LicenseManager );
			Precondition.NotNull( p_FieldsHandlerUtilityFactory, () => p_FieldsHandlerUtilityFactory );

			m_CloudPlatformClient = p_CloudPlatformClient;
			m_AldevelIndexFetcher = p_AldevelIndexFetcher;
			m_LicenseManager = p_LicenseManager;
			m_FieldsHandlerUtilitiesByIndex = new Lazy<Dictionary<string, IFieldsHandlerUtility>>( () => GetFieldsHandlerUtilitiesByIndex( p_FieldsHandlerUtilityFactory ) );
		}

		public FieldUsageViewModel GetFieldUsage()
		{
			var _fieldUage = new FieldUsageViewModel();

			_fieldUage.NumberOfInstanceFields = GetNumberOfInstanceFields();

			License _license = m_LicenseManager.GetLicenseInformation();

			// For other licenses the organization fields keep the view model's defaults, and the
			// cloud platform is not queried.
			if( _license.IsCloudOnlyLicense )
			{
				_fieldUage.MaximumNumberOfOrganizationFields = _license.NumberOfFieldsLimit;
				_fieldUage.NumberOfOrganizationFields = GetNumberOfOrganizationFields();
			}

			return _fieldUage;
		}

		private int GetNumberOfOrganizationFields()
		{
			return m_CloudPlatformClient.GetFieldCount();
		}

		private int GetNumberOfInstanceFields()
		{
			// Union removes exact duplicates only, and the final case-insensitive Distinct merges
			// names that differ only by case. For example, index A with Title and title plus index
			// B with TITLE and body yields Title, title, TITLE and body after the unions, and a
			// count of 2.
			var _allFields = m_AldevelIndexFetcher.GetAldevelSearchIndexes().Aggregate(
				Enumerable.Empty<string>(),
				( all, index ) => all.Union( GetFieldNamesForIndex( index.Name ) ) )
				.Distinct( StringComparer.OrdinalIgnoreCase );

			return _allFields.Count();
		}

		private IEnumerable<string> GetFieldNamesForIndex( string p_IndexNames )
		{
			// Merges configured Aldevel field names with non-translated external field names. An
			// index name missing from the cached dictionary throws KeyNotFoundException.
			return Enumerable.Empty<string>()
				.Union( m_FieldsHandlerUtilitiesByIndex.Value[p_IndexNames].GetCompleteFieldConfigs().Select( config => config.AldevelFieldName ) )
				.Union( m_FieldsHandlerUtilitiesByIndex.Value[p_IndexNames].GetNonTranslatedExternalFields().Select( config => config.FieldName ) );
		}

		private Dictionary<string, IFieldsHandlerUtility> GetFieldsHandlerUtilitiesByIndex( IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory )
		{
			return m_AldevelIndexFetcher.GetAldevelSearchIndexes()
				.ToDictionary( index => index.Name, index => (IFieldsHandlerUtility) p_FieldsHandlerUtilityFactory.GetCachedFieldsHandlerUtility( index ) );
		}
	}
}
