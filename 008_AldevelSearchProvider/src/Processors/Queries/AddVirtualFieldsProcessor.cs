using Aldevel.Framework;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;
using System.Reflection;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.Queries
{
  /// <summary>
  /// Processor to add any and all Sitecore virtual field names to a query search to
  /// ensure that the queried results include their values.
  /// </summary>
  public class AddVirtualFieldsProcessor : IProcessor<AldevelQueryFieldPipelineArgs>
  {
    #region Constructors

    /// <summary>
    ///   Constructor.
    /// </summary>
    public AddVirtualFieldsProcessor()
      : this(ConfigurationVirtualFieldsAccessorProvider.GetInstance())
    {
    }

    /// <summary>
    ///   Constructor.
    /// </summary>
    internal AddVirtualFieldsProcessor(IConfigurationVirtualFieldsAccessor p_ConfigurationVirtualFieldsAccessor)
    {
      CNL.Precondition.NotNull(p_ConfigurationVirtualFieldsAccessor, () => p_ConfigurationVirtualFieldsAccessor);

      m_ConfigurationVirtualFieldsAccessor = p_ConfigurationVirtualFieldsAccessor;
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Adds any and all Sitecore virtual fields to the returned query fields.
    /// </summary>
    /// <param name="p_Args"> Event arguments containing the field names to add to the restricted query. </param>
    public void Process(AldevelQueryFieldPipelineArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      CNL.Precondition.NotNull(p_Args, () => p_Args);

      // Only each virtual field's configured FieldName is used; the dictionary keys are ignored.
      // Duplicates with earlier processors are not filtered here.
      m_ConfigurationVirtualFieldsAccessor.Get(p_Args.Configuration).ForEach((keyPair) =>
      {
        p_Args.FieldNames.Add(keyPair.Value.FieldName);
      });

      s_Logger.TraceExiting(nameof(Process));
    }

    #endregion

    #region Attributes

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly IConfigurationVirtualFieldsAccessor m_ConfigurationVirtualFieldsAccessor;

    #endregion
  }
}
