/*
 * Boolean checks, one per Sitecore capability or configuration shape, so callers branch on the
 * host's features through a single resolver. Each method takes no argument, so its answer depends
 * only on the resolver and the environment it inspects.
 */
namespace Aldevel.Framework.Compatibility
{
    public interface ISitecoreFeaturesResolver
    {
        bool SupportFieldsInDocumentOptions();
        bool HasSitecoreConfigFile();
        bool SupportAddFromTemplateProcessor();
        bool SupportAddComputedIndexFieldOnDocumentOptions();
        bool SupportExperienceEditor();
        bool SupportExperienceEditorPageMode();
        bool SupportExperienceEditorWithPrototypeJsConflict();
        bool SupportIndexConfigurationVirtualFieldsProperty();
        bool SupportIndexFieldStorageValueFormatterInSitecoreIndexableItem();
        bool SupportTrackingIndexingContextInterface();
        bool SupportUpdateContextDeleteWithExecutionContexts();
        bool SupportxDb();
        bool SupportxDbSettings();
        bool SupportRulesBasedConfiguration();
        bool HasControlPanelInsideShell();
    }
}
