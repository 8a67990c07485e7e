using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Document builder factory.
  /// </summary>
  public abstract class AbstractDocumentBuilderFactory : IDocumentBuilderFactory
  {
    #region Fields

    /// <summary>
    /// The logger.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The field configuration factory.
    /// </summary>
    protected readonly IFieldConfigurationFactory m_FieldConfigurationFactory;

    /// <summary>
    /// The field reader factory.
    /// </summary>
    protected readonly IFieldReaderFactory m_FieldReaderFactory;

    /// <summary>
    /// The pipeline runner handler.
    /// </summary>
    protected readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    /// <summary>
    /// The configuration of the current index.
    /// </summary>
    protected readonly AldevelIndexConfiguration m_Configuration;

    /// <summary>
    /// The item link factory
    /// </summary>
    protected readonly IItemLinkFactory m_ItemLinkFactory;

    /// <summary>
    /// The access rules hierarchy factory
    /// </summary>
    protected readonly IAccessRulesHierarchyFactory m_AccessRulesHierarchyFactory;

    #endregion Fields

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractDocumentBuilderFactory" /> class.
    /// </summary>
    /// <param name="p_FieldReaderFactory">The field reader factory.</param>
    /// <param name="p_FieldConfigurationFactory">The field configuration factory.</param>
    /// <param name="p_ItemLinkFactory">The item link factory to fetch a specific item link field.</param>
    /// <param name="p_AccessRulesHierarchyFactory">The access rules hierarchy factory.</param>
    /// <param name="p_PipelineRunnerHandler">The pipeline runner handler.</param>
    /// <param name="p_Configuration">The configuration of the current index.</param>
    protected AbstractDocumentBuilderFactory(IFieldReaderFactory p_FieldReaderFactory, IFieldConfigurationFactory p_FieldConfigurationFactory,
                                             IItemLinkFactory p_ItemLinkFactory, IAccessRulesHierarchyFactory p_AccessRulesHierarchyFactory,
                                             IPipelineRunnerHandler p_PipelineRunnerHandler, AldevelIndexConfiguration p_Configuration)
    {
      // Every dependency is checked before any field is assigned, so a half-built factory is never
      // created; a null argument fails here rather than later in GetDocumentBuilder.
      s_Logger.TraceEntering();
      Precondition.NotNull(p_FieldReaderFactory, () => p_FieldReaderFactory);
      Precondition.NotNull(p_FieldConfigurationFactory, () => p_FieldConfigurationFactory);
      Precondition.NotNull(p_ItemLinkFactory, () => p_ItemLinkFactory);
      Precondition.NotNull(p_AccessRulesHierarchyFactory, () => p_AccessRulesHierarchyFactory);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_Configuration, () => p_Configuration);

      // These fields are readonly and protected so derived builders share the same collaborators
      // for the lifetime of the factory; they cannot be swapped after construction.
      m_FieldReaderFactory = p_FieldReaderFactory;
      m_FieldConfigurationFactory = p_FieldConfigurationFactory;
      m_ItemLinkFactory = p_ItemLinkFactory;
      m_AccessRulesHierarchyFactory = p_AccessRulesHierarchyFactory;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      // The index configuration is kept per factory instance, so one factory serves exactly one
      // index.
      m_Configuration = p_Configuration;
      s_Logger.TraceExiting();
    }
    #endregion Constructors and Destructors

    #region Public Methods and Operators

    /// <summary>
    /// Returns the document builder for the current item context.
    /// </summary>
    /// <param name="p_Indexable">The current Sitecore indexable.</param>
    /// <param name="p_PipelineArgsFactory">The pipeline args factory.</param>
    /// <param name="p_PropertyStoreConfig">The index property store configuration.</param>
    /// <returns>The item document builder.</returns>
    public abstract IDocumentBuilder GetDocumentBuilder(Framework.Items.IIndexableWrapper p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig);

    #endregion Public Methods and Operators
  }
}
