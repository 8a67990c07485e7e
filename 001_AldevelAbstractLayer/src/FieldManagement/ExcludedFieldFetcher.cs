/*
 * Turns the field IDs that the document builder options exclude into FieldInformation. It looks up
 * each ID as an item in every named database and reads the item's name and its Type field.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Config;
using Sitecore.ContentSearch;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class ExcludedFieldFetcher : IFieldFetcher
	{
		private readonly IEnumerable<string> m_DatabaseNames;
		private readonly ISitecoreFactory m_SitecoreFactory;
		private readonly IDocumentBuilderOptions m_DocumentBuilderOptions;

	    /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_DatabaseNames"/> is null</exception>
        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_SitecoreFactory"/> is null</exception>
        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_DocumentBuilderOptions"/> is null</exception>
	    public ExcludedFieldFetcher(IEnumerable<string> p_DatabaseNames, ISitecoreFactory p_SitecoreFactory, IDocumentBuilderOptions p_DocumentBuilderOptions)
		{
			Precondition.NotNull(p_DatabaseNames, () => p_DatabaseNames);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_DocumentBuilderOptions, () => p_DocumentBuilderOptions);
			m_DatabaseNames = p_DatabaseNames;
			m_SitecoreFactory = p_SitecoreFactory;
			m_DocumentBuilderOptions = p_DocumentBuilderOptions;
		}

		/// <summary>
		/// The template fields that the document builder options exclude, found by ID in the databases.
		/// </summary>
		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			// For each excluded ID every database name is resolved again. Null or invalid
			// databases are skipped and missing items are dropped. An ID found in two databases
			// yields two entries, so 2 IDs in 2 databases give up to 4 results. ToList runs all
			// lookups now rather than when the result is enumerated.
			return m_DocumentBuilderOptions.ExcludedFields
				.SelectMany(fieldId => m_DatabaseNames.Select(m_SitecoreFactory.GetDatabase)
					.Where(database => database != null && database.IsDatabaseValid())
					.Select(database => database.GetItem(fieldId)))
				.Where(item => item != null)
				.Select(item => new FieldInformation(item.Name, item.GetFieldValue("Type")))
				.ToList();
		}
    }
}
