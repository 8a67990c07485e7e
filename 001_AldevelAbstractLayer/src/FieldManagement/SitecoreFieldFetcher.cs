namespace Aldevel.AbstractLayer.FieldManagement
{
	#region Using Directives

	using System;
	using System.Collections.Generic;

	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Fields.Config;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.Templates;

	using Sitecore.Diagnostics;

	#endregion

	/// <summary>
	/// This class implements an ISitecoreFieldFetcher that uses the TemplateManager to extract fields information.
	/// </summary>
	public class SitecoreFieldFetcher : IFieldFetcher
	{
		#region Private Members.

		/// <summary>
		/// Logger for this class.
		/// </summary>
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The database names where the fields are located
		/// </summary>
		private readonly IEnumerable<string> m_DatabaseNames;

		/// <summary>
		/// The sitecore factory used to obtain a database instance.
		/// </summary>
		private readonly ISitecoreFactory m_SitecoreFactory; 

		/// <summary>
		/// The template manager used to analyze the templates to extract the fields in those templates.
		/// </summary>
		private readonly ITemplateManager m_TemplateManager;

		#endregion

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="p_DatabaseNames">The database names where the fields are located</param>
		/// <param name="p_SitecoreFactory">The sitecore factory used to obtain a database instance</param>
		/// <param name="p_TemplateManager">The template manager used to extract the fields from the templates</param>
		public SitecoreFieldFetcher(IEnumerable<string> p_DatabaseNames, ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager)
		{
			Precondition.NotNull(p_DatabaseNames, () => p_DatabaseNames);
			Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
			Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

			m_DatabaseNames = p_DatabaseNames;
			m_SitecoreFactory = p_SitecoreFactory;
			m_TemplateManager = p_TemplateManager;
		}

		/// <summary>
		/// Lists the fields that has been retrieved from the TemplateManager
		/// </summary>
		/// <returns>The fields as an IEnumerable of FieldInformation</returns>
		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			// The database name sequence is enumerated once here and again in GetTemplates, so it
			// must give the same names both times.
			s_Logger.Info("Getting Sitecore fields with databases: {0}", string.Join(", ", m_DatabaseNames));
			List<FieldInformation> fieldNames = new List<FieldInformation>();

			// Templates from all listed databases are merged; a template present in two databases
			// adds its fields twice, because nothing here removes duplicates.
			IEnumerable<ITemplate> templateList = GetTemplates();
			HashSet<string> typesFound = new HashSet<string>();

			foreach (ITemplate template in templateList)
			{
				// Null templates are skipped here, so the assertion in GetTemplateFields only
				// guards other callers.
				if (template != null)
				{
					foreach (ITemplateField field in GetTemplateFields(template))
					{
						// The set holds each distinct field type once, only for the debug log
						// below; it does not change the result.
						typesFound.Add(field.Type);
						fieldNames.Add(new FieldInformation(field.Name, field.Type));
					}
				}
			}

			if (s_Logger.IsDebugEnabled)
			{
				foreach (string typeName in typesFound)
				{
					s_Logger.Debug("Field Type : {0}", typeName);
				}
			}

			return fieldNames;
		}

		/// <summary>
		/// Retrieves all ITemplateFields of a given ITemplate.
		/// </summary>
		/// <param name="p_Template">The ITemplate used to recover the ITemplateFields.</param>
		/// <returns>All ITemplateFields of the given ITemplate.</returns>
		private IEnumerable<ITemplateField> GetTemplateFields(ITemplate p_Template)
		{
			Assert.IsNotNull(p_Template, "p_Template");

			var templateFields = new List<ITemplateField>();

			if (p_Template != null)
			{
				// GetFields(false) is called with false; the fields returned depend on how
				// ITemplate reads that flag.
				templateFields.AddRange(p_Template.GetFields(false));
			}

			return templateFields;
		}

		/// <summary>
		/// Recovers all templates from the given database names.
		/// </summary>
		/// <returns>All templates from the given database names.</returns>
		private IEnumerable<ITemplate> GetTemplates()
		{
			var templates = new List<ITemplate>();

			foreach (string databaseName in m_DatabaseNames)
			{
				IDatabaseWrapper database = m_SitecoreFactory.GetDatabase(databaseName);

				// An unknown database name is logged and skipped rather than thrown, so one wrong
				// name still leaves fields from the other databases.
				if (database.IsDatabaseValid())
				{
					templates.AddRange(m_TemplateManager.GetTemplates(database));
				}
				else
				{
					s_Logger.Warn("Database name '{0}' is invalid. Database not found.", databaseName);
				}
			}

			return templates;
		}
	}
}
