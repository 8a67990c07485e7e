using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Sitecore.ContentSearch.Utilities;
using System.Reflection;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
  /// <summary>
  /// Adds Sitecore's computed fields in the Aldevel indexable item's metadata.
  /// <para><see cref="AddComputedFieldsProcessor"/> will always be executed.</para>
  /// </summary>
  public class AddComputedFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
  {
    #region Variables

    /// <summary>
    /// A logger to log
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// A fetcher that will generate computed fields
    /// </summary>
    private readonly IFieldFetcherFactory m_FieldFetcherFactory;

    #endregion Variables

    #region Constructors

    /// <summary>
    /// Constructor used by SitecoreContentSearch Abstract Layer
    /// <para><see cref="AddComputedFieldsProcessor"/> uses <see cref="FieldFetcherFactory"/> to retrieve all fields. See <see cref="IFieldFetcherFactory"/> to understand how it works.</para> 
    /// </summary>
    public AddComputedFieldsProcessor() : this(new FieldFetcherFactory())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AddComputedFieldsProcessor" /> class.
    /// </summary>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    public AddComputedFieldsProcessor(IFieldFetcherFactory p_FieldFetcherFactory)
    {
      Precondition.NotNull(p_FieldFetcherFactory, () => p_FieldFetcherFactory);
      m_FieldFetcherFactory = p_FieldFetcherFactory;
    }

    #endregion

    /// <summary>
    /// Processes the specified arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(AldevelIndexingGetFieldsArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      Precondition.NotNull(p_Args, () => p_Args);

      // The fetcher is created anew on each run from the current DocumentOptions, so configuration
      // changes are picked up on the next run.
      var fetcher = m_FieldFetcherFactory.CreateComputedFieldFetcher(p_Args.IndexConfiguration.DocumentOptions);
      fetcher.ListFieldInformation().ForEach(p_Args.Fields.Add);
      s_Logger.TraceExiting(nameof(Process));
    }
  }
}
