/*
 * Builds, for one named index, the list of templates from the index's database with their fields
 * converted into template field models, plus two extra groups for the special fields and, when
 * enabled, the analytics fields. The index name is checked first, then the index must be a
 * provider index, and an uninitialized index yields an empty list rather than an error. Templates
 * rejected by the exclusion filter are skipped, each group's fields are sorted by Name, and groups
 * left with no fields are removed. Collaborators are injected, with the parameterless constructor
 * supplying default implementations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Templates;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  ///<inheritdoc cref="ITemplateServiceFetcher" />
  internal class TemplateServiceFetcher : ITemplateServiceFetcher
  {
    /// <summary>
    /// Template names given to the two synthetic groups that are appended after the real templates.
    /// </summary>
    internal const string ALDEVEL_SPECIAL_FIELDS_TEMPLATE_NAME = "Aldevel Special Fields";
    internal const string ALDEVEL_ANALYTICS_FIELDS_TEMPLATE_NAME = "Aldevel Analytics Fields";
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly ITemplateManager m_TemplateManager;
    private readonly ISpecialFieldInformationProvider m_SpecialFieldInformationProvider;
    private readonly IFieldFetcher m_AnalyticsFieldsFetcher;
    private readonly IToTemplateFieldBaseModelConverterFactory m_ToTemplateFieldBaseModelConverterFactory;
    private readonly IAldevelExcludedTemplateFilter m_AldevelExcludedTemplateFilter;

    /// <summary>
    /// Default wiring; the analytics fetcher passed here is the one used by
    /// GetAnalyticsFieldsForIndex, separate from the fetchers the special field provider builds for
    /// itself.
    /// </summary>
    public TemplateServiceFetcher()
      : this(new AldevelIndexFetcher(), new SitecoreFactoryWrapper(), new TemplateManagerWrapper(),
        new SpecialFieldInformationProvider(), new SitecoreAnalyticsFieldsFetcher(), new ToTemplateFieldBaseModelConverterFactory(new FieldsHandlerUtilityFactory()), new AldevelExcludedTemplateFilter())
    {
    }

    /// <summary>
    /// All seven collaborators are required, and Precondition.NotNull rejects a null one.
    /// </summary>
    public TemplateServiceFetcher(IAldevelIndexFetcher p_AldevelIndexFetcher,
                                  ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager, ISpecialFieldInformationProvider p_SpecialFieldInformationProvider, 
                                  IFieldFetcher p_AnalyticsFieldsFetcher,
                                  IToTemplateFieldBaseModelConverterFactory p_ToTemplateFieldBaseModelConverterFactory, IAldevelExcludedTemplateFilter p_AldevelExcludedTemplateFilter)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
      Precondition.NotNull(p_SpecialFieldInformationProvider, () => p_SpecialFieldInformationProvider);
      Precondition.NotNull(p_AnalyticsFieldsFetcher, () => p_AnalyticsFieldsFetcher);
      Precondition.NotNull(p_ToTemplateFieldBaseModelConverterFactory, () => p_ToTemplateFieldBaseModelConverterFactory);
      Precondition.NotNull(p_AldevelExcludedTemplateFilter, () => p_AldevelExcludedTemplateFilter);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_SitecoreFactory = p_SitecoreFactory;
      m_TemplateManager = p_TemplateManager;
      m_SpecialFieldInformationProvider = p_SpecialFieldInformationProvider;
      m_AnalyticsFieldsFetcher = p_AnalyticsFieldsFetcher;
      m_ToTemplateFieldBaseModelConverterFactory = p_ToTemplateFieldBaseModelConverterFactory;
      m_AldevelExcludedTemplateFilter = p_AldevelExcludedTemplateFilter;
    }

    ///<inheritdoc cref="GetTemplatesWithFieldsForIndex" />
    public IEnumerable<TemplateWithFieldsBaseModel> GetTemplatesWithFieldsForIndex(string p_IndexName)
    {
      // A null or empty name is rejected with BadRequest and code INVALID_INDEX_NAME before any
      // lookup.
      if (string.IsNullOrEmpty(p_IndexName))
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_INDEX_NAME", string.Format("The provided index name '{0}' does not correspond to any existing index. Index name is case sensitive.", p_IndexName));
      }

      ISearchIndex index = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);

      // A null result from the fetcher also fails this cast, so it gets the same BadRequest as an
      // index that is not a provider index.
      IProviderIndex aldevelIndex = index as IProviderIndex;
      if (aldevelIndex == null)
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_INDEX_NAME", string.Format("The provided index name '{0}' is not a Aldevel index. Index name is case sensitive.", p_IndexName));
      }
      // An index that is not yet initialized yields no templates instead of an error.
      if (!aldevelIndex.IsInitialized)
      {
        return Enumerable.Empty<TemplateWithFieldsBaseModel>();
      }
      // One converter serves all three kinds of groups, so real, special and analytics fields are
      // converted the same way.
      var indexFieldHandler = m_ToTemplateFieldBaseModelConverterFactory.Create(index, m_SpecialFieldInformationProvider);

      // The resolved database is captured for the exclusion filter inside the lambda below.
      IDatabaseWrapper database = m_SitecoreFactory.GetDatabase(aldevelIndex.Database);
      // The query is lazy: templates are read, filtered and converted only when the caller
      // enumerates it, and each Fields sequence is itself lazy, so enumerating it again reconverts
      // the fields. The final Any check enumerates every group's fields once to drop empty groups.
      return m_TemplateManager.GetTemplates(m_SitecoreFactory.GetDatabase(aldevelIndex.Database))
        .Where(template => !m_AldevelExcludedTemplateFilter.IsTemplateExcluded(database, template.ID))
        .Select(template => new TemplateWithFieldsBaseModel
        {
          TemplateName = template.Name,
          Fields = GetFieldInformationsForTemplate(template)
                             .Select(field => indexFieldHandler.ConvertFieldInformation(field))
                             .OrderBy(field => field.Name)
        })
        .Union(new[] { 
                            new TemplateWithFieldsBaseModel
        {
          TemplateName=ALDEVEL_SPECIAL_FIELDS_TEMPLATE_NAME,
          Fields = m_SpecialFieldInformationProvider.GetAldevelSpecialFieldsInformation()
                            .Select(field => indexFieldHandler.ConvertFieldInformation(field))
                            .OrderBy(field => field.Name)
        }, 
                            new TemplateWithFieldsBaseModel
        {
          TemplateName=ALDEVEL_ANALYTICS_FIELDS_TEMPLATE_NAME,
          Fields = GetAnalyticsFieldsForIndex(index)
                   .Select(field => indexFieldHandler.ConvertFieldInformation(field))
                   .OrderBy(field => field.Name)
        } }
      ).Where(template => template.Fields.Any());
    }

    /// <summary>
    /// Maps each template field to a FieldInformation carrying its name and type, the form the
    /// converter takes.
    /// </summary>
    private IEnumerable<FieldInformation> GetFieldInformationsForTemplate(ITemplate p_Template)
    {
      return p_Template.GetFields(false)
        .Select(field => new FieldInformation(field.Name, field.Type));
    }

    private IEnumerable<FieldInformation> GetAnalyticsFieldsForIndex(ISearchIndex p_Index)
    {
      // Analytics fields are listed only for a AldevelIndexConfiguration that enables them. Any
      // other configuration gives an empty list, and the empty Analytics group is then dropped.
      var configuration = p_Index.Configuration as AldevelIndexConfiguration;
      if (configuration == null || configuration.IndexAnalyticsFields == false)
      {
        return Enumerable.Empty<FieldInformation>();
      }
      // Only reached when the index configuration enables analytics fields.
      return m_AnalyticsFieldsFetcher.ListFieldInformation();
    }
  }
}
