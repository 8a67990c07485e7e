namespace Aldevel.AbstractLayer.FieldManagement
{
	#region Using Directives


	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Aldevel.Analytics;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Conversion;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Fields.Analytics;
	using Aldevel.Framework.Fields.Config;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.Utils;

	using Sitecore.Collections;
	using Sitecore.Diagnostics;

	#endregion

	/// <summary>
	/// This class retrieves information from Sitecore Analytics Profiles found in the analytics database specified in the search index settings.
	/// </summary>
	public class SitecoreAnalyticsFieldsFetcher : IFieldFetcher
	{
		/// <summary>
		/// Field used to query sitecore.
		/// </summary>
		private readonly IProfilesQueryBuilder m_ProfilesQueryBuilder;

		/// <summary>
		/// Field used to query sitecore.
		/// </summary>
		private readonly ISitecoreContext m_SitecoreContext;

		/// <summary>
		/// Field used for profiles name resolving.
		/// </summary>
		private readonly IProfileUtilities m_ProfileUtilities;

		/// <summary>
		/// The Sitecore analytics fields fetcher class constructor.
		/// </summary>
		public SitecoreAnalyticsFieldsFetcher()
			: this(new SitecoreContextWrapper(), new ProfilesQueryBuilder(), new ProfileUtilities())
		{
		}

		/// <summary>
		/// The Sitecore analytics fields fetcher class constructor.
		/// </summary>
		/// <param name="p_SitecoreContext">The sitecore context ( context to manager sitecore access ).</param>
		/// <param name="p_ProfilesQueryBuilder">The profile query builder.</param>
		public SitecoreAnalyticsFieldsFetcher(ISitecoreContext p_SitecoreContext, IProfilesQueryBuilder p_ProfilesQueryBuilder)
			: this(p_SitecoreContext, p_ProfilesQueryBuilder, new ProfileUtilities())
		{

		}

		/// <summary>
		/// The Sitecore analytics fields fetcher class constructor.
		/// </summary>
		/// <param name="p_SitecoreContext">The sitecore context ( context to manager sitecore access ).</param>
		/// <param name="p_ProfilesQueryBuilder">The profile query builder.</param>
		/// <param name="p_ProfileUtilities">The profile utilities.</param>
		internal SitecoreAnalyticsFieldsFetcher(ISitecoreContext p_SitecoreContext, IProfilesQueryBuilder p_ProfilesQueryBuilder, IProfileUtilities p_ProfileUtilities)
		{
			// All three dependencies are required; the public constructors fill in defaults for
			// the ones they do not take.
			Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
			Precondition.NotNull(p_ProfilesQueryBuilder, () => p_ProfilesQueryBuilder);
			Precondition.NotNull(p_ProfileUtilities, () => p_ProfileUtilities);

			m_SitecoreContext = p_SitecoreContext;
			m_ProfilesQueryBuilder = p_ProfilesQueryBuilder;
			m_ProfileUtilities = p_ProfileUtilities;
		}

		/// <summary>
		/// Retrieves the sitecore analytics fields.
		/// </summary>
		/// <returns>The sitecore analytics fields as an <see cref="IEnumerable{FieldInformation}"/>.</returns>
		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			// The list is built eagerly, so every database query runs here and not when the caller
			// enumerates the result.
			List<FieldInformation> enumerable = new List<FieldInformation>();
			IDatabaseWrapper database = m_SitecoreContext.GetCurrentDatabase();
			// Profiles come from the current context database, not from a configured database
			// name, so the result depends on which database is current when this runs.
			IEnumerable<IItem> profiles = database.SelectItems(this.m_ProfilesQueryBuilder.BuildProfilesQuery());
			foreach (var profileItem in profiles)
			{
				// Each profile contributes two string fields (card and card name), and each
				// matching child key adds two integer fields (value and percent); a profile with 3
				// keys gives 2 + 3 * 2 = 8 fields.
				var profileName = this.m_ProfileUtilities.GetProfileName(profileItem);
				enumerable.Add(new FieldInformation(AnalyticsFieldNameFormatter.GetProfileCardField(profileName), FieldType.String));
				enumerable.Add(new FieldInformation(AnalyticsFieldNameFormatter.GetProfileCardNameField(profileName), FieldType.String));
				// Only children whose template ID matches this literal, compared
				// case-insensitively, count as keys; other children are skipped.
				foreach (var key in profileItem.GetChildren(ChildListOptions.None).Where(item => item.TemplateID.Equals("44AB5107-3C73-42F0-A427-BEC549F944B9", StringComparison.OrdinalIgnoreCase)))
				{
					// Two profiles that share a key name still give distinct fields, because the
					// profile name is part of each formatted name.
					enumerable.Add(new FieldInformation(AnalyticsFieldNameFormatter.GetProfileKeyField(profileName, key.Name), FieldType.Integer));
					enumerable.Add(new FieldInformation(AnalyticsFieldNameFormatter.GetProfileKeyPercentField(profileName, key.Name), FieldType.Integer));
				}
			}

			return enumerable;
		}
	}
}
