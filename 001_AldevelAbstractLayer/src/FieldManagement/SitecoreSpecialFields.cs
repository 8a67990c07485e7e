namespace Aldevel.AbstractLayer.FieldManagement
{
	using System;
	using System.Collections.Generic;

	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Fields.Config;

	/// <summary>
	/// Commonly known Sitecore special field names
	/// http://sdn.sitecore.net/upload/sitecore6/60/search_and_indexing_sc60_a4.pdf
	/// </summary>
	public static class SitecoreSpecialFields
	{
		/// <summary>
		/// Default metadata value.
		/// </summary>
		private static readonly FieldInformationCollection s_MetadataValues;

		/// <summary>
		/// These names have no leading underscore and sit beside the underscore forms; Contains
		/// matches either spelling.
		/// </summary>
		private const string BOOSTING_VALUE = "BoostingValue";
		private const string CREATED = "Created";
		private const string CREATED_BY = "CreatedBy";
		private const string CULTURE = "Culture";
		private const string DEFAULT_URI = "DefaultUri";
		private const string HAS_LAYOUT = "HasLayout";
		private const string UPDATED = "Updated";
		private const string UPDATED_BY = "UpdatedBy";

		#region Properties

		/// <summary>
		/// All templates that the item is based on, starting with the base templates and ending with the specific template 
		/// </summary>
		public static FieldInformation AllTemplates { get { return s_MetadataValues["_templates"]; } }
		
		/// <summary>
		/// The content of the item 
		/// </summary>
		public static FieldInformation Bucket { get { return s_MetadataValues["_bucket"]; } }
		
		/// <summary>
		/// Used for backward compatibility. This field is composed of all non binary field values 
		/// </summary>
		public static FieldInformation Content { get { return s_MetadataValues["_content"]; } }
		
		/// <summary>
		/// The date and time when the item was created.
		/// </summary>
		public static FieldInformation Created { get { return s_MetadataValues["_created"]; } }
		
		/// <summary>
		/// The user who created the item 
		/// </summary>
		public static FieldInformation CreatedBy { get { return s_MetadataValues[CREATED_BY]; } }

		/// <summary>
		/// The user who created the item 
		/// </summary>		
		public static FieldInformation Creator { get { return s_MetadataValues["_creator"]; } }

		/// <summary>
		/// The database in which the item is localized 
		/// </summary>
		public static FieldInformation Database { get { return s_MetadataValues["_database"]; } }


		/// <summary>
		/// The path to the data source item.
		/// </summary>
		public static FieldInformation DataSource { get { return s_MetadataValues["_datasource"]; } }

		/// <summary>
		/// The human-readable display name of the document.
		/// </summary>
		public static FieldInformation DisplayName { get { return s_MetadataValues["_displayname"]; } }

		/// <summary>
		/// The editor to use when editing the item.
		/// </summary>
		public static FieldInformation Editor { get { return s_MetadataValues["_editor"]; } }

		/// <summary>
		/// The full sitecore path of the item
		/// </summary>
		public static FieldInformation FullPath { get { return s_MetadataValues["_fullpath"]; } }

		/// <summary>
		/// The group the item is in and can be null.
		/// </summary>
		public static FieldInformation Group { get { return s_MetadataValues["_group"]; } }

		/// <summary>
		/// True if the item is hidden from the rendered content tree.
		/// </summary>
		public static FieldInformation Hidden { get { return s_MetadataValues["_hidden"]; } }

		/// <summary>
		/// The icon for the item.
		/// </summary>
		public static FieldInformation Icon { get { return s_MetadataValues["_icon"]; } }

		/// <summary>
		/// The Sitecore ID of the item.
		/// </summary>
		public static FieldInformation ID { get { return s_MetadataValues["_id"]; } }

		/// <summary>
		/// The name of the Sitecore index the item was indexed in.
		/// </summary>
		public static FieldInformation IndexName { get { return s_MetadataValues["_indexname"]; } }

		/// <summary>
		/// The item is a clone
		/// </summary>
		public static FieldInformation IsClone { get { return s_MetadataValues["_isclone"]; } }

		/// <summary>
		/// The language of the item
		/// </summary>
		public static FieldInformation Language { get { return s_MetadataValues["_language"]; } }

		/// <summary>
		/// The item is the latest version
		/// </summary>
		public static FieldInformation LatestVersion { get { return s_MetadataValues["_latestversion"]; } }

		/// <summary>
		/// Used for backward compatibility. This field is composed of all binary field values
		/// </summary>
		public static FieldInformation Links { get { return s_MetadataValues["_links"]; } }

		/// <summary>
		/// Field only available in the Sitecore core database, used for returning the lock state of the item, blank or the user who loked it
		/// </summary>
		public static FieldInformation Lock { get { return s_MetadataValues["lock"]; } }

		/// <summary>
		/// The system name if the document. This is typically the name which occurs in the Path field.
		/// </summary>
		public static FieldInformation Name { get { return s_MetadataValues["_name"]; } }

		/// <summary>
		/// A link to a parent document. This may be a document in another index. Supports: Computed and +Stored (containts a link) 
		/// </summary>
		public static FieldInformation Parent { get { return s_MetadataValues["_parent"]; } }

		/// <summary>
		/// Field containing the path for the item in the content tree. Typically this is the same as the FullPath, but a path is allowed to contain parts that are not the names of the document, in which case this is different from the _fullpath.
		/// </summary>
		public static FieldInformation Path { get { return s_MetadataValues["_path"]; } }

		/// <summary>
		/// The last part of the path for derived data sources. If the path is “/catalog/categories/{GUID}” then the semantics is “{GUID}”.
		/// </summary>
		public static FieldInformation Semantics { get { return s_MetadataValues["__semantics"]; } }

		/// <summary>
		/// The date when the item was created.
		/// </summary>
		public static FieldInformation SmallCreatedDate { get { return s_MetadataValues["__smallcreateddate"]; } }

		/// <summary>
		/// The date when the item was updated.
		/// </summary>
		public static FieldInformation SmallUpdatedDate { get { return s_MetadataValues["__smallupdateddate"]; } }

		/// <summary>
		/// Tags on the item
		/// </summary>
		public static FieldInformation Tags { get { return s_MetadataValues["_tags"]; } }

		/// <summary>
		/// The ID of the template for the item (blank for template items).
		/// </summary>
		public static FieldInformation Template { get { return s_MetadataValues["_template"]; } }

		/// <summary>
		/// The name of the template for the item.
		/// </summary>
		public static FieldInformation TemplateName { get { return s_MetadataValues["_templatename"]; } }
		
		/// <summary>
		/// The unique version of the item
		/// </summary>
		public static FieldInformation UniqueID { get { return s_MetadataValues["_uniqueid"]; } }

		/// <summary>
		/// The date and time when the item was last updated.
		/// </summary>
		public static FieldInformation Updated { get { return s_MetadataValues["_updated"]; } }

		/// <summary>
		/// The user who last updated the item
		/// </summary>
		public static FieldInformation UpdatedBy { get { return s_MetadataValues[UPDATED_BY]; } }

		/// <summary>
		/// The URL to the item which can be used for displaying the item in query hits. Generation of urls is not done by the general indexer, but by the site specific implementation.
		/// </summary>
		public static FieldInformation Url { get { return s_MetadataValues["urllink"]; } }

		/// <summary>
		/// In the Sitecore core database each item has a version, this is a way for having different heads to an item. This field defines the version the item is indexed under
		/// </summary>
		public static FieldInformation Version { get { return s_MetadataValues["_version"]; } }

		#endregion

		/// <summary>
		/// SitecoreSpecialFields default constructor.
		/// </summary>
		static SitecoreSpecialFields()
		{
			// Keys are case-sensitive strings exactly as listed; a property whose key is missing
			// from this collection would fail when it is read, so each property key needs a
			// matching entry here.
			s_MetadataValues = new FieldInformationCollection
			{
				new FieldInformation("_templates", FieldType.String),
				new FieldInformation("_bucket", FieldType.String),
				new FieldInformation("_content", FieldType.String),
				new FieldInformation("_created", FieldType.Date),
				new FieldInformation("_creator", FieldType.String),
				new FieldInformation("_database", FieldType.String),
				new FieldInformation("_datasource", FieldType.String),
				new FieldInformation("_displayname", FieldType.String),
				new FieldInformation("_editor", FieldType.String),
				new FieldInformation("_fullpath", FieldType.String),
				new FieldInformation("_group", FieldType.String),
				new FieldInformation("_hidden", FieldType.String),
				new FieldInformation("_icon", FieldType.String),
				new FieldInformation("_id", FieldType.String),
				new FieldInformation("_indexname", FieldType.String),
				new FieldInformation("_isclone", FieldType.String),
				new FieldInformation("_language", FieldType.String),
				new FieldInformation("_latestversion", FieldType.String),
				new FieldInformation("_links", FieldType.String),
				new FieldInformation("lock", FieldType.String),
				new FieldInformation("_name", FieldType.String),
				new FieldInformation("_parent", FieldType.String),
				new FieldInformation("_path", FieldType.String),
				new FieldInformation("__semantics", FieldType.String),
				new FieldInformation("__smallcreateddate", FieldType.Date),
				new FieldInformation("__smallupdateddate", FieldType.Date),
				new FieldInformation("_tags", FieldType.String),
				new FieldInformation("_template", FieldType.String),
				new FieldInformation("_templatename", FieldType.String),
				new FieldInformation("_uniqueid", FieldType.String),
				new FieldInformation("_updated", FieldType.Date),
				new FieldInformation("urllink", FieldType.String),
				new FieldInformation("_version", FieldType.String),
				new FieldInformation(BOOSTING_VALUE, FieldType.Integer),
				new FieldInformation(CREATED, FieldType.Date),
				new FieldInformation(CREATED_BY, FieldType.String),
				new FieldInformation(CULTURE, FieldType.String),
				new FieldInformation(DEFAULT_URI, FieldType.String),
				new FieldInformation(HAS_LAYOUT, FieldType.String),
				new FieldInformation(UPDATED, FieldType.Date),
				new FieldInformation(UPDATED_BY, FieldType.String)
			};
		}

		/// <summary>
		/// Determines if a field name is a Sitecore special field.
		/// </summary>
		/// <param name="p_FieldName">field name</param>
		/// <returns><c>true</c> if field name is a Sitecore special field.</returns>
		public static bool Contains(string p_FieldName)
		{
			// A null name is rejected before the lookup, so Contains never reports false for null.
			Precondition.NotNull(p_FieldName, () => p_FieldName);
			return s_MetadataValues.Contains(p_FieldName);
		}

		/// <summary>
		/// Get every Sitecore special field information.
		/// </summary>
		/// <returns>field informations</returns>
		public static IEnumerable<FieldInformation> GetFieldsInformation()
		{
			// The shared collection itself is returned, not a copy, so a caller that casts and
			// changes it changes it for every user.
			return s_MetadataValues;
		}
	}
}
