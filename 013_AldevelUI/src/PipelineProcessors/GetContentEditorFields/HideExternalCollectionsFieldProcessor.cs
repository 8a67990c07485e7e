using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.ContentEditor;

namespace Aldevel.UI.PipelineProcessors.GetContentEditorFields
{
  /// <summary>
  /// A pipeline processor that hides the "External Content Collections" field on the item editor when 
  /// the source is a cloud platform.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class HideExternalCollectionsFieldProcessor
  {
    /// <summary>
    /// Section and field are matched by exact string equality with these braced uppercase IDs, so
    /// an ID in another case or format will not match.
    /// </summary>
    private const string EXTERNAL_CONTENT_SECTION_ID = "{1BBC7296-C7A4-423B-BE05-F695F3F6FE8E}";
    private const string EXTERNAL_CONTENT_COLLECTIONS_FIELD_ID = "{58A29B69-C95E-446F-8829-104C46117B70}";
    private readonly AldevelIndexConfiguration m_Configuration;

    /// <summary>
    /// Constructor. This constructor uses <see cref="AldevelIndexConfigurationFactory"/> with 
    /// <see cref="SitecoreFactoryWrapper"/>.
    /// </summary>
    public HideExternalCollectionsFieldProcessor() : this(new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="p_ConfigurationFactory">The configuration factory.</param>
    public HideExternalCollectionsFieldProcessor(IAldevelIndexConfigurationFactory p_ConfigurationFactory)
    {
      Precondition.NotNull(p_ConfigurationFactory, () => p_ConfigurationFactory);

      // The configuration is read once at construction, so a cloud platform change only takes
      // effect when the processor is created again.
      m_Configuration = p_ConfigurationFactory.GetDefaultConfiguration();
    }

    /// <summary>
    /// Pipeline processor method.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(Sitecore.Shell.Applications.ContentEditor.Pipelines.GetContentEditorFields.GetContentEditorFieldsArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      Process(new GetContentEditorFieldsArgsWrapper(p_Args));
    }

    /// <summary>
    /// Processes the wrapped arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(IGetContentEditorFieldsArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // Only the first section with this ID is searched; if the section or field is absent the
      // editor fields are left untouched.
      var externalContentSection = p_Args.Sections.FirstOrDefault(section => section.Id == EXTERNAL_CONTENT_SECTION_ID);
      if (externalContentSection != null)
      {
        var externalContentCollectionsField = externalContentSection.Fields.FirstOrDefault(field => field.Id == EXTERNAL_CONTENT_COLLECTIONS_FIELD_ID);

        // The field is removed only on the cloud platform, so on other platforms the editor keeps
        // showing it.
        if (externalContentCollectionsField != null && m_Configuration.IsAldevelCloudPlatform)
        {
          externalContentSection.Fields.Remove(externalContentCollectionsField);
        }
      }
    }
  }
}
