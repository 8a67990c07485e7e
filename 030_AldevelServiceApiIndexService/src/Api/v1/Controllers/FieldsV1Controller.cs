using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Contract;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.IndexService.Api.v1.Models;
using Aldevel.Service.Api.IndexService.Api.v1.Models.Fields;
using Aldevel.Service.Api.IndexServiceBase.Configuration;
using Aldevel.Service.Api.IndexServiceBase.Fields;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;

namespace Aldevel.Service.Api.IndexService.Api.v1.Controllers
{
    /// <summary>
    /// Both the PATCH and the PUT below use the empty route under this prefix, so only the HTTP
    /// verb tells them apart.
    /// </summary>
    [AldevelRoutePrefix("fields")]
    public class FieldsV1Controller : AldevelVersionedController
    {
        /// <summary>
        /// This is the upper bound for PerPage. PagePrecondition checks it and quotes it in its
        /// error message, so the allowed range reads 1-1000.
        /// </summary>
        private const int PER_PAGE_LIMIT = 1000;

        private readonly IFieldServiceFetcher m_FieldServiceFetcher;
        private readonly IFieldServiceUpdater m_FieldServiceUpdater;
        private readonly IUnusedFieldsCleaner m_UnusedFieldsCleaner;
        private readonly IPaginatedModelFactory m_PaginatedModelFactory;

        /// <summary>
        /// Passes the default implementations to the internal constructor, so they get the same
        /// null checks as injected ones.
        /// </summary>
        public FieldsV1Controller() : this(new FieldServiceFetcher(), new FieldServiceUpdater(), new UnusedFieldsCleaner(), new PaginatedModelFactory())
        {
        }

        /// <summary>
        /// Each dependency is null-checked here, so a missing one fails at construction rather than
        /// on the first request that uses it.
        /// </summary>
        internal FieldsV1Controller(IFieldServiceFetcher p_FieldServiceFetcher, IFieldServiceUpdater p_FieldServiceUpdater, IUnusedFieldsCleaner p_UnusedFieldsCleaner, IPaginatedModelFactory p_PaginatedModelFactory)
        {
            Precondition.NotNull(p_FieldServiceFetcher, () => p_FieldServiceFetcher);
            Precondition.NotNull(p_FieldServiceUpdater, () => p_FieldServiceUpdater);
            Precondition.NotNull(p_UnusedFieldsCleaner, () => p_UnusedFieldsCleaner);
            Precondition.NotNull(p_PaginatedModelFactory, () => p_PaginatedModelFactory);

            m_FieldServiceFetcher = p_FieldServiceFetcher;
            m_FieldServiceUpdater = p_FieldServiceUpdater;
            m_UnusedFieldsCleaner = p_UnusedFieldsCleaner;
            m_PaginatedModelFactory = p_PaginatedModelFactory;
        }

        /// <summary>
        /// Update the field include list by adding and removing the provided fields.
        /// </summary>
        /// <param name="p_UpdateFieldsRequest">The fields for the update request.</param>
        /// <returns>The updated fields.</returns>
        [HttpPatch]
        [AldevelRoute("")]
        public UpdateIncludeFieldsResponse UpdateIncludeFields(UpdateIncludeFieldsRequest p_UpdateFieldsRequest)
        {
            ApiPrecondition.NotNull(p_UpdateFieldsRequest);
            // An update with nothing to change is refused here, before the updater is called.
            ApiPrecondition.IsTrue(p_UpdateFieldsRequest.ContainsChanges, "You must provide at least one field in \"AddedIncludeFields\" or \"RemovedIncludeFields\".");

            // A missing list counts as empty, so a request may carry only additions or only
            // removals. The projections are lazy: names are read when the updater enumerates them.
            var includeFieldsNameToAdd = p_UpdateFieldsRequest.AddedIncludeFields?.Select(field => field.Name) ?? Enumerable.Empty<string>();
            var includeFieldsNameToRemove = p_UpdateFieldsRequest.RemovedIncludeFields?.Select(field => field.Name) ?? Enumerable.Empty<string>();

            // Only names reach the updater, and any other property of the submitted fields is
            // dropped.
            IList<IncludeFieldValueBaseModel> includeFields = m_FieldServiceUpdater.UpdateIncludeFieldsByName(includeFieldsNameToAdd, includeFieldsNameToRemove);

            return new UpdateIncludeFieldsResponse
            {
                IncludeFields = includeFields.Select(ConvertToIncludeFieldResponse).ToList()
            };
        }

        /// <summary>
        /// Set IncludeFields in the Field include list to specified IncludeFields.
        /// </summary>
        /// <param name="p_SetFields">The fields for the set request.</param>
        /// <returns>The updated fields.</returns>
        [HttpPut]
        [AldevelRoute("")]
        public SetFieldsResponse SetFields(SetFieldsRequest p_SetFields)
        {
            ApiPrecondition.NotNull(p_SetFields);

            // Only the field names are forwarded, and the updater receives the full list that
            // should replace the current include list.
            IList<IncludeFieldValueBaseModel> includeFields = m_FieldServiceUpdater.SetIncludeFieldsByName(p_SetFields.IncludeFields.Select(field => field.Name));

            return new SetFieldsResponse
            {
                IncludeFields = includeFields.Select(ConvertToIncludeFieldResponse).ToList()
            };
        }

        /// <summary>
        /// Delete all unused fields by setting fields IsUnused == true.
        /// </summary>
        /// <returns>An operation initialization model.</returns>
        [HttpPost]
        [AldevelRoute("cleanunused")]
        public OperationInitializationModel CleanUnusedFields()
        {
            // StartCleanUpJob returns nothing, so the response carries true whenever the call
            // returns without throwing. It does not report the job's outcome.
            m_UnusedFieldsCleaner.StartCleanUpJob();
            return new OperationInitializationModel(true);
        }

        /// <summary>
        /// Retrieve the list of all fields that are used by the configured templates on the configured indexes.
        /// </summary>
        /// <param name="p_Page">The index of the page to fetch.</param>
        /// <param name="p_PerPage">The amount of elements per page to fetch.</param>
        /// <param name="p_IndexName">An optionnal value to filter in a specific index.</param>
        /// <param name="p_Filter">An optionnal value to filter the field list by name.</param>
        /// <returns>A list of template fields.</returns>
        [HttpGet]
        [AldevelRoute("template")]
        public TemplateFieldsModel GetTemplateFields([FromUri(Name = "Page")] int p_Page, [FromUri(Name = "PerPage")] int p_PerPage, [FromUri(Name = "IndexName")] string p_IndexName = "", [FromUri(Name = "Filter")] string p_Filter = "")
        {
            // Paging is validated before the fetch, so bad paging values never reach the fetcher.
            PagePrecondition(p_Page, p_PerPage);

            // The fetcher gets no paging values. It returns every field matching IndexName and
            // Filter, and the factory cuts out the requested page. Empty IndexName and Filter are
            // passed through as they are.
            var fields = m_FieldServiceFetcher.GetTemplateFields(p_IndexName, p_Filter).Fields.Select(ConvertToFieldModel);
            return m_PaginatedModelFactory.CreatePaginatedModel<TemplateFieldsModel, TemplateFieldModel>(fields, p_Page, p_PerPage);
        }
 
        /// <summary>
        /// Retrieve the list of all fields.
        /// </summary>
        /// <param name="p_Page">The index of the page to fetch.</param>
        /// <param name="p_PerPage">The amount of elements per page to fetch.</param>
        /// <param name="p_IndexName">An optionnal value to filter in a specific index.</param>
        /// <param name="p_Filter">An optionnal value to filter the field list by name.</param>
        /// <param name="p_IncludedFieldsOnly">An optionnal value to filter the fields by their include the list or not.</param>
        /// <returns>A list per template containing their fields.</returns>
        [HttpGet]
        [AldevelRoute("bytemplate")]
        public TemplatesWithFieldsModel GetTemplatesWithFields([FromUri(Name = "Page")] int p_Page, [FromUri(Name = "PerPage")] int p_PerPage, [FromUri(Name = "IndexName")] string p_IndexName = "", [FromUri(Name = "Filter")] string p_Filter = "", [FromUri(Name = "IncludedFieldsOnly")] bool p_IncludedFieldsOnly = false)
        {
            PagePrecondition(p_Page, p_PerPage);

            // The sequence handed to the factory holds templates, so PerPage counts templates,
            // each carrying its full field list.
            var templatesWithFields = m_FieldServiceFetcher.GetTemplatesWithFields(p_IndexName, p_Filter, p_IncludedFieldsOnly).Templates.Select(ConvertToTemplateWithFieldsModel);
            return m_PaginatedModelFactory.CreatePaginatedModel<TemplatesWithFieldsModel, TemplateWithFieldsModel>(templatesWithFields, p_Page, p_PerPage);
        }

        /// <summary>
        /// Retrieve the list of all fields that have FieldType
        /// </summary>
        /// <param name="p_Page">The index of the page to fetch.</param>
        /// <param name="p_PerPage">The amount of elements per page to fetch.</param>
        /// <param name="p_IndexName">An optionnal value to filter in a specific index.</param>
        /// <param name="p_Filter">An optionnal value to filter the field list by name.</param>
        /// <returns>A list of Field with FieldType</returns>
        [HttpGet]
        [AldevelRoute("external")]
        public ExternalFieldsModel GetExternalFields([FromUri(Name = "Page")] int p_Page, [FromUri(Name = "PerPage")] int p_PerPage, [FromUri(Name = "IndexName")] string p_IndexName = "", [FromUri(Name = "Filter")] string p_Filter = "")
        {
            PagePrecondition(p_Page, p_PerPage);

            var fields = m_FieldServiceFetcher.GetExternalFields(p_IndexName, p_Filter).ExternalFields.Select(ConvertToExternalFieldModel);
            return m_PaginatedModelFactory.CreatePaginatedModel<ExternalFieldsModel, ExternalFieldModel>(fields, p_Page, p_PerPage);
        }

        /// <summary>
        /// Retrieve the list of all computed fields.
        /// </summary>
        /// <param name="p_Page">The index of the page to fetch.</param>
        /// <param name="p_PerPage">The amount of elements per page to fetch.</param>
        /// <param name="p_IndexName">An optionnal value to filter in a specific index.</param>
        /// <param name="p_Filter">An optionnal value to filter the field list by name.</param>
        /// <returns>A list of computed fields.</returns>
        [HttpGet]
        [AldevelRoute("computed")]
        public ComputedFieldsModel GetComputedFields([FromUri(Name = "Page")] int p_Page, [FromUri(Name = "PerPage")] int p_PerPage, [FromUri(Name = "IndexName")] string p_IndexName = "", [FromUri(Name = "Filter")] string p_Filter = "")
        {
            PagePrecondition(p_Page, p_PerPage);

            var fields = m_FieldServiceFetcher.GetComputedFields(p_IndexName, p_Filter).ComputedFields.Select(ConvertToComputedFieldModel);
            return m_PaginatedModelFactory.CreatePaginatedModel<ComputedFieldsModel, ComputedFieldModel>(fields, p_Page, p_PerPage);
        }

        /// <summary>
        ///  Retrieve a summary of the field limit for the client.
        /// </summary>
        /// <returns>Field limit summary.</returns>
        [HttpGet]
        [AldevelRoute("limit/summary")]
        public FieldsLimitSummaryModel GetFieldsLimitSummary()
        {
            return ConvertToFieldsLimitSummary(m_FieldServiceFetcher.GetFieldsLimitSummary());
        }

        /// <summary>
        /// This is the shared check for every paged endpoint. Page has a lower bound only, and a
        /// page past the end is left to the paginated model factory.
        /// </summary>
        private void PagePrecondition(int p_Page, int p_PerPage)
        {
            ApiPrecondition.IsTrue(p_Page >= 0, $"Parameter 'Page' must greater than or equal to 0.");
            // For example, PerPage 1 and 1000 pass, while 0, a negative value or 1001 are
            // rejected.
            ApiPrecondition.IsTrue(p_PerPage > 0 && p_PerPage <= PER_PAGE_LIMIT, $"Parameter 'PerPage' must be in the range 1-{PER_PAGE_LIMIT}.");
        }

        /// <summary>
        /// Indexes is assigned as received here, while the external and computed models copy theirs
        /// into a new list with ToList.
        /// </summary>
        private TemplateFieldModel ConvertToFieldModel(TemplateFieldBaseModel p_FieldBaseModel)
        {
            return new TemplateFieldModel
            {
                Name = p_FieldBaseModel.Name,
                TranslatedName = p_FieldBaseModel.TranslatedName,
                Type = p_FieldBaseModel.Type,
                Included = p_FieldBaseModel.Included,
                Indexes = p_FieldBaseModel.Indexes,
                Options = ConvertToFieldOptionsModel(p_FieldBaseModel.Options),
                Mandatory = p_FieldBaseModel.Mandatory
            };
        }

        /// <summary>
        /// Every option maps one-to-one except IsExternal.
        /// </summary>
        private TemplateFieldOptionsModel ConvertToFieldOptionsModel(TemplateFieldOptionsBaseModel p_FieldOptionsBaseModel)
        {
            return new TemplateFieldOptionsModel
            {
                IsExternal = !p_FieldOptionsBaseModel.IsSourceSpecific,
                IsFacet = p_FieldOptionsBaseModel.IsFacet,
                IsMultiValueFacet = p_FieldOptionsBaseModel.IsMultiValueFacet,
                IsSortable = p_FieldOptionsBaseModel.IsSortable,
                IsSourceSpecific = p_FieldOptionsBaseModel.IsSourceSpecific,
                IncludeInQuery = p_FieldOptionsBaseModel.IncludeInQuery,
                IncludeInResults = p_FieldOptionsBaseModel.IncludeInResults,
                IncludeForFreeTextSearch = p_FieldOptionsBaseModel.IncludeForFreeTextSearch,
                UseCacheForComputedFacet = p_FieldOptionsBaseModel.UseCacheForComputedFacet,
                UseCacheForNestedQuery = p_FieldOptionsBaseModel.UseCacheForNestedQuery,
                UseCacheForNumericQuery = p_FieldOptionsBaseModel.UseCacheForNumericQuery,
                UseCacheForSort = p_FieldOptionsBaseModel.UseCacheForSort,
                UseForRanking = p_FieldOptionsBaseModel.UseForRanking,
                UseStemming = p_FieldOptionsBaseModel.UseStemming
            };
        }

        private ExternalFieldModel ConvertToExternalFieldModel(ExternalFieldBaseModel p_FieldBaseModel)
        {
            return new ExternalFieldModel
            {
                Name = p_FieldBaseModel.Name,
                Type = p_FieldBaseModel.Type,
                Indexes = p_FieldBaseModel.Indexes.ToList()
            };
        }

        private ComputedFieldModel ConvertToComputedFieldModel(ComputedFieldBaseModel p_ComputedFieldBaseModel)
        {
            return new ComputedFieldModel
            {
                Name = p_ComputedFieldBaseModel.Name,
                TranslatedName = p_ComputedFieldBaseModel.TranslatedName,
                SitecoreType = p_ComputedFieldBaseModel.SitecoreType,
                AldevelType = p_ComputedFieldBaseModel.AldevelType,
                ImplementationType = p_ComputedFieldBaseModel.ImplementationType,
                Indexes = p_ComputedFieldBaseModel.Indexes.ToList()
            };
        }

        /// <summary>
        /// Counts are copied unchanged, and nothing such as remaining capacity is computed here.
        /// </summary>
        private FieldsLimitSummaryModel ConvertToFieldsLimitSummary(FieldsLimitSummaryBaseModel p_FieldsLimitSummaryBaseModel)
        {
            return new FieldsLimitSummaryModel
            {
                LicenseFieldsLimit = p_FieldsLimitSummaryBaseModel.LicenseFieldsLimit,
                InstanceFieldsCount = p_FieldsLimitSummaryBaseModel.InstanceFieldsCount,
                OrganizationFieldsCount = p_FieldsLimitSummaryBaseModel.OrganizationFieldsCount,
                UnusedFieldsCount = p_FieldsLimitSummaryBaseModel.UnusedFieldsCount
            };
        }

        /// <summary>
        /// Fields go through the same converter as the template endpoint, so a field has the same
        /// shape in both responses.
        /// </summary>
        private TemplateWithFieldsModel ConvertToTemplateWithFieldsModel(TemplateWithFieldsBaseModel p_TemplateWithFieldsBaseModel)
        {
            return new TemplateWithFieldsModel
            {
                TemplateName = p_TemplateWithFieldsBaseModel.TemplateName,
                Fields = p_TemplateWithFieldsBaseModel.Fields.Select(ConvertToFieldModel).ToList()
            };
        }

        /// <summary>
        /// Only Name, Guid and DisplayName are exposed for an include field.
        /// </summary>
        private IncludeFieldValueModel ConvertToIncludeFieldResponse(IncludeFieldValueBaseModel p_IncludeFieldValue)
        {
            return new IncludeFieldValueModel
            {
                Name = p_IncludeFieldValue.Name,
                Guid = p_IncludeFieldValue.Guid,
                DisplayName = p_IncludeFieldValue.DisplayName
            };
        }
    }
}
