using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  /// <summary>
  /// Supplies the special, analytics and computed field descriptions that every index reports,
  /// whatever its templates.
  /// </summary>
  internal class SpecialFieldInformationProvider : ISpecialFieldInformationProvider
  {
    private readonly IFieldFetcherFactory m_FieldsFetcherFactory;
    private readonly IFieldFetcher m_AnalyticsFieldsFetcher;
    private readonly IFieldFetcher m_SitecoreSpecialFieldsFetcher;
    private readonly IFieldFetcher m_AldevelSpecialFieldsFetcher;

    internal SpecialFieldInformationProvider() : this(new FieldFetcherFactory())
    {
    }

    internal SpecialFieldInformationProvider(IFieldFetcherFactory p_FieldsFetcherFactory)
    {
      Precondition.NotNull(p_FieldsFetcherFactory, () => p_FieldsFetcherFactory);

      m_FieldsFetcherFactory = p_FieldsFetcherFactory;
      // The analytics, Sitecore special and Aldevel special fetchers are created once here and
      // reused. The computed fetcher depends on the document builder options, so it is created on
      // each call.
      m_AnalyticsFieldsFetcher = m_FieldsFetcherFactory.CreateAnalyticsFieldsFetcher();
      m_SitecoreSpecialFieldsFetcher = m_FieldsFetcherFactory.CreateSitecoreSpecialFieldFetcher();
      m_AldevelSpecialFieldsFetcher = m_FieldsFetcherFactory.CreateAldevelSpecialFieldFetcher();
    }

    public IEnumerable<FieldInformation> GetMandatoryFieldsInformation(IDocumentBuilderOptions p_DocumentBuilderOptions)
    {
      // Union removes duplicates across the three sources, using FieldInformation's equality.
      IFieldFetcher computedFieldFetcher = m_FieldsFetcherFactory.CreateComputedFieldFetcher(p_DocumentBuilderOptions);
      return GetAldevelSpecialFieldsInformation()
                .Union(m_AnalyticsFieldsFetcher.ListFieldInformation())
                .Union(computedFieldFetcher.ListFieldInformation());
    }

    public IEnumerable<FieldInformation> GetAldevelSpecialFieldsInformation()
    {
      // Sitecore special fields come first, then the Aldevel special fields not already in that
      // set.
      return m_SitecoreSpecialFieldsFetcher.ListFieldInformation()
                                                .Union(m_AldevelSpecialFieldsFetcher.ListFieldInformation());
    }
  }
}
