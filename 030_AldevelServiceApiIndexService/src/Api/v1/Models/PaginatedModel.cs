using Aldevel.Framework.CNL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models
{
    /// <summary>
    /// A factory to create a PaginatedModel containing the provided models and corresponding to the provided page.
    /// </summary>
    public class PaginatedModelFactory : IPaginatedModelFactory
    {
        /// <summary>
        /// p_Page is zero-based. Example: 25 models with p_PerPage 10 give TotalPages 3; page 2
        /// holds items 20 to 24, and page 3 returns an empty Items list instead of failing.
        /// </summary>
        public TModel CreatePaginatedModel<TModel, TSubModel>(IEnumerable<TSubModel> p_Models, int p_Page, int p_PerPage) where TModel : PaginatedModel<TSubModel>, new()
        {
            Precondition.IsTrue(p_Page >= 0, "p_Page must be greater or equal to zero.");
            Precondition.IsTrue(p_PerPage > 0, "p_PerPage must be greater than zero.");

            var model = new TModel();

            // p_Models is enumerated up to three times, so a lazy or expensive sequence is
            // evaluated again on each pass.
            model.TotalEntries = p_Models.Count();
            // The count is converted to double before dividing so a partial last page rounds up.
            // An empty input gives 0 pages.
            model.TotalPages = (int)Math.Ceiling(p_Models.Count() / (double)p_PerPage);
            
            // ToList materializes the page so the model does not hold a deferred query over
            // p_Models.
            model.Items = p_Models
                .Skip(p_Page * p_PerPage)
                .Take(p_PerPage)
                .ToList();

            return model;
        }
    }

    /// <summary>
    /// A generic model approach to a paginated API.
    /// </summary>
    /// <typeparam name="TItemsModel">A the type of the items inserted in the Items list.</typeparam>
    public class PaginatedModel<TItemsModel>
    {
        /// <summary>
        /// The total number of pages in the collection.
        /// </summary>
        public int TotalPages { get; internal set; }

        /// <summary>
        /// The total number of entries in the entire collection.
        /// </summary>
        public int TotalEntries { get; internal set; }

        /// <summary>
        /// The list of items inside the current page.
        /// </summary>
        public IList<TItemsModel> Items { get; internal set; }
    }
}
