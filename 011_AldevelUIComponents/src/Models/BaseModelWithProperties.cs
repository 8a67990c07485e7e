/*
 * Base for component models whose settings live in a typed properties class T. On
 * rendering-context initialization it assigns a unique Id and reads the raw rendering parameters
 * into a T through the properties reader. It then lets the properties pull contextual and
 * dependent values, and writes them back out as RawProperties. Unless the context forbids it, the
 * augmenter then copies extra raw parameters in. Any exception in that sequence is logged and
 * added to ErrorReport rather than rethrown. Subclasses register their validators in
 * OnPropertiesInitialized, which runs only if initialization succeeded.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.ModelProperties;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.Models
{ 
  public abstract class BaseModelWithProperties<T> : BaseComponentModel, IModelWithRawProperties, IModelWithProperties<T>
    where T : class, IModelProperties, new()
  {
    /// <summary>
    /// Static per closed generic type, so each properties class has its own name; it is the prefix
    /// for unique ids and the name given to the serialization logger.
    /// </summary>
    private static readonly String s_ModelName = typeof(T).Name;
    private readonly IPropertiesReader m_PropertiesReader;
    private readonly IPropertiesWriter m_PropertiesWriter;
    private readonly IRawPropertiesAugmenter m_RawPropertiesAugmenter;

    public T Properties { get; private set; }

    public IDictionary<String, String> RawProperties { get; private set; }

    public override String Id { get; protected set; }

    /// <summary>
    /// Parameterless path that resolves the reader, writer and augmenter from the static service
    /// fetcher.
    /// </summary>
    protected BaseModelWithProperties() : this(StaticComponentsServiceFetcher.GetService<IPropertiesReader>(),
      StaticComponentsServiceFetcher.GetService<IPropertiesWriter>(),
      StaticComponentsServiceFetcher.GetService<IRawPropertiesAugmenter>())
    {
      
    }

    protected BaseModelWithProperties(IPropertiesReader p_PropertiesReader, IPropertiesWriter p_PropertiesWriter,
      IRawPropertiesAugmenter p_RawPropertiesAugmenter)
    {
      Precondition.NotNull(p_PropertiesReader, () => p_PropertiesReader);
      Precondition.NotNull(p_PropertiesWriter, () => p_PropertiesWriter);
      Precondition.NotNull(p_RawPropertiesAugmenter, () => p_RawPropertiesAugmenter);

      m_PropertiesReader = p_PropertiesReader;
      m_PropertiesWriter = p_PropertiesWriter;
      m_RawPropertiesAugmenter = p_RawPropertiesAugmenter;
      // Non-null defaults, so Properties and RawProperties can be read before initialization or
      // after it fails.
      Properties = new T();
      RawProperties = new Dictionary<String, String>();
    }

    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      // Assigned outside the try, so the component still gets an Id when property initialization
      // throws.
      Id = p_RenderingContext.GetUniqueId(s_ModelName);

      try
      {
        InitializeProperties(p_RenderingContext, p_RenderingContext.RenderingParameters.ToDictionary());
        OnPropertiesInitialized();
      }
      catch (Exception p_Exception)
      {
        // Swallowing the exception keeps one bad component from breaking the rendering; the
        // message goes both to the log and to ErrorReport.
        AldevelLogManager.GetLogger(typeof(T)).Error("The component did not successfully initialize.", p_Exception);
        ErrorReport.AddError(String.Format("The component did not successfully initialize: {0} See the logs for more details.", p_Exception.Message));
      }
    }

    protected virtual void OnPropertiesInitialized()
    {
    }

    /// <summary>
    /// The order matters: the contextual and dependent hooks run before Serialize, so RawProperties
    /// includes the values they set, and the augmenter runs last so it adds to the writer's output.
    /// </summary>
    private void InitializeProperties(IRenderingContext p_RenderingContext, IDictionary<String, String> p_RawParameters)
    {
      ISerializationContext context = CreateContext();

      Properties = m_PropertiesReader.Read<T>(p_RawParameters, context);

      IContextualModelProperties contextualProperties = Properties as IContextualModelProperties;

      if (contextualProperties != null)
      {
        contextualProperties.SetContextualProperties(p_RenderingContext);
      }

      IDependentModelProperties dependentProperties = Properties as IDependentModelProperties;

      if (dependentProperties != null)
      {
        dependentProperties.SetDependentProperties(StaticComponentsServiceFetcher.GetServiceFetcher());
      }

      RawProperties = m_PropertiesWriter.Serialize(Properties, context);

      // When this flag is set, only the writer's output reaches RawProperties.
      if (!p_RenderingContext.DoNotPropagateAdditionalDataAttributes)
      {
        m_RawPropertiesAugmenter.AugmentFromRawParameters(p_RawParameters, RawProperties);
      }
    }

    /// <summary>
    /// One context is shared by the read and the write, so both report problems to ErrorReport and
    /// to the model's log.
    /// </summary>
    private ISerializationContext CreateContext()
    {
      var logger = new CompositeSerializationContextLogger(new ErrorReportSerializationContextLogger(ErrorReport), 
        new LoggerSerializationContextLogger(s_ModelName, AldevelLogManager.GetLogger(typeof(T))));

      return new SerializationContext(logger);
    }
  }
}
