using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Utilities;
using System.Linq.Expressions;
using System.Reflection;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
  /// <summary>
  /// Adds Sitecore's analytics metadata in the Aldevel indexable item's metadata.
  /// </summary>
  public class AddAnalyticsFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
  {
    #region Variables

    /// <summary>
    /// A logger to log
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The fetcher that will generate analytic fields
    /// </summary>
    private readonly IFieldFetcher m_AnalyticsFieldFetcher;

    #endregion Variables

    #region Constructors

    /// <summary>
    /// Constructor used by SitecoreContentSearch Abstract Layer
    /// <para><see cref="AddAnalyticsFieldsProcessor"/> uses <see cref="SitecoreAnalyticsFieldsFetcher"/> to retrieve all fields. See <see cref="IFieldFetcher"/> to understand how it works.</para> 
    /// </summary>
    public AddAnalyticsFieldsProcessor() : this(new SitecoreAnalyticsFieldsFetcher(new SitecoreContextWrapper(), new ProfilesQueryBuilder()))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AddAnalyticsFieldsProcessor" /> class.
    /// </summary>
    /// <param name="p_SitecoreAnalyticsFieldFetcher">The sitecore analytics field fetcher.</param>
    public AddAnalyticsFieldsProcessor(IFieldFetcher p_SitecoreAnalyticsFieldFetcher)
    {
      Precondition.NotNull(p_SitecoreAnalyticsFieldFetcher, () => p_SitecoreAnalyticsFieldFetcher);
      m_AnalyticsFieldFetcher = p_SitecoreAnalyticsFieldFetcher;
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

      // Analytics fields are only added when the index configuration enables them.
      if (p_Args.IndexConfiguration.IndexAnalyticsFields)
      {
        m_AnalyticsFieldFetcher.ListFieldInformation().ForEach(p_Args.Fields.Add);
      }
      s_Logger.TraceExiting(nameof(Process));
    }
  }
}
