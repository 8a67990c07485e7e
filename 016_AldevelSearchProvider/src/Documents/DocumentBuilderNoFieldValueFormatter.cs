/*
 * Extends DocumentBuilder and replaces only the step that writes Sitecore special fields into a
 * search document. The wrapped indexable supplies the identifiers, its built-in field values and
 * the underlying item. The inherited options decide whether the larger set of descriptive fields
 * is also written. The constructor only forwards its dependencies to the base.
 */
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;

namespace Aldevel.SearchProvider.Documents
{
	public class DocumentBuilderNoFieldValueFormatter : DocumentBuilder
	{
		/// <summary>
		/// Every dependency is passed to the base unchanged and no state is added here, so
		/// m_Indexable, m_Options and s_Logger used below are all inherited.
		/// </summary>
		public DocumentBuilderNoFieldValueFormatter( IIndexableWrapper p_Indexable ,
		                                             IFieldReaderFactory p_FieldReaderFactory , IFieldConfigurationFactory p_FieldConfigurationFactory ,
		                                             IItemLinkFactory p_ItemLinkFactory , IAccessRulesHierarchyFactory p_ReadAccessRuleFactory ,
		                                             IPipelineRunnerHandler p_PipelineRunnerHandler , IPipelineArgsFactory p_PipelineArgsFactory ,
		                                             IItemBoostingManager p_ItemBoostingManager , AldevelIndexConfiguration p_Configuration , IFieldFactory p_FieldFactory ,
		                                             PropertyStoreConfig p_PropertyStoreConfig ) : base(
		                                                                                                p_Indexable , p_FieldReaderFactory , p_FieldConfigurationFactory , p_ItemLinkFactory ,
		                                                                                                p_ReadAccessRuleFactory , p_PipelineRunnerHandler , p_PipelineArgsFactory , p_ItemBoostingManager ,
		                                                                                                p_Configuration , p_FieldFactory , p_PropertyStoreConfig )
		{
		}

		/// <summary>
		/// Adds all special fields used by Sitecore.
		/// </summary>
		public override void AddSpecialFields()
		{
			s_Logger.TraceEntering( nameof( AddSpecialFields ) );

			// UniqueID and DataSource are written for every indexable, so a document with no
			// built-in fields still carries these two.
			AddSpecialField( SitecoreSpecialFields.UniqueID , m_Indexable.Indexable.UniqueId );
			AddSpecialField( SitecoreSpecialFields.DataSource , m_Indexable.Indexable.DataSource );

			var t_SitecoreIndexableItem = m_Indexable.SitecoreIndexableItem;
			var t_Builtinfields = m_Indexable.BuiltinFields;

			// Both values must be present because the item's versions are read and the result is
			// stored on the built-in fields.
			if( t_SitecoreIndexableItem != null
			    && t_Builtinfields != null )
			{
				// IsLatestVersion is refreshed from the live item before it is written into
				// LatestVersion further down. Without a Sitecore indexable item, the value already
				// on the built-in fields is used as it is.
				t_Builtinfields.IsLatestVersion = t_SitecoreIndexableItem.Item.Versions.IsLatestVersion();
			}

			// With no built-in fields nothing else is added, and the document keeps only the two
			// fields above.
			if( t_Builtinfields != null )
			{
				AddSpecialField( SitecoreSpecialFields.ID , t_Builtinfields.ID );
				AddSpecialField( SitecoreSpecialFields.Database , t_Builtinfields.Database );
				AddSpecialField( SitecoreSpecialFields.Language , t_Builtinfields.Language );
				AddSpecialField( SitecoreSpecialFields.Template , t_Builtinfields.TemplateId );
				AddSpecialField( SitecoreSpecialFields.Parent , t_Builtinfields.Parent );
				AddSpecialField( SitecoreSpecialFields.LatestVersion , t_Builtinfields.IsLatestVersion );
				AddSpecialField( SitecoreSpecialFields.Version , t_Builtinfields.Version );
				AddSpecialField( SitecoreSpecialFields.Group , t_Builtinfields.Group );
				AddSpecialField( SitecoreSpecialFields.IsClone , t_Builtinfields.IsClone );
				AddSpecialField( SitecoreSpecialFields.FullPath , t_Builtinfields.FullPath );

				// ExcludeAllSpecialFields suppresses only this second group; the ten fields above
				// are added whatever its value.
				if( !m_Options.ExcludeAllSpecialFields )
				{
					AddSpecialField( SitecoreSpecialFields.Name , t_Builtinfields.Name );
					AddSpecialField( SitecoreSpecialFields.DisplayName , t_Builtinfields.DisplayName );
					AddSpecialField( SitecoreSpecialFields.Creator , t_Builtinfields.CreatedBy );
					AddSpecialField( SitecoreSpecialFields.Editor , t_Builtinfields.UpdatedBy );
					AddSpecialField( SitecoreSpecialFields.TemplateName , t_Builtinfields.TemplateName );
					AddSpecialField( SitecoreSpecialFields.Created , t_Builtinfields.CreatedDate );
					AddSpecialField( SitecoreSpecialFields.Updated , t_Builtinfields.UpdatedDate );
					AddSpecialField( SitecoreSpecialFields.Path , t_Builtinfields.Paths );
					AddSpecialField( SitecoreSpecialFields.Tags , m_Options.Tags );

					// The created and updated dates are each added twice, once under the regular
					// name and once under the small-date name, from the same source value.
					AddSpecialField( SitecoreSpecialFields.SmallCreatedDate , t_Builtinfields.CreatedDate );
					AddSpecialField( SitecoreSpecialFields.SmallUpdatedDate , t_Builtinfields.UpdatedDate );

					// These values come from the item's own fields, looked up by the same
					// special-field name under which they are stored.
					AddSpecialField( SitecoreSpecialFields.Content , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Content ) );
					AddSpecialField( SitecoreSpecialFields.Hidden , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Hidden ) );
					AddSpecialField( SitecoreSpecialFields.AllTemplates , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.AllTemplates ) );
					AddSpecialField( SitecoreSpecialFields.Icon , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Icon ) );
					AddSpecialField( SitecoreSpecialFields.Links , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Links ) );
					AddSpecialField( SitecoreSpecialFields.Lock , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Lock ) );
					AddSpecialField( SitecoreSpecialFields.IndexName , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.IndexName ) );
					AddSpecialField( SitecoreSpecialFields.Bucket , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Bucket ) );
					AddSpecialField( SitecoreSpecialFields.Url , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Url ) );
					AddSpecialField( SitecoreSpecialFields.Semantics , m_Indexable.Item.GetFieldValue( SitecoreSpecialFields.Semantics ) );
				}
			}

			// Exiting is traced only when no call above throws, since there is no finally block.
			s_Logger.TraceExiting( nameof( AddSpecialFields ) );
		}
	}
}
