/*
 * Builds any PaginatedModel subtype with a parameterless constructor from items, page and page
 * size.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models
{
    public interface IPaginatedModelFactory
    {
        TModel CreatePaginatedModel<TModel, TSubModel>(IEnumerable<TSubModel> p_Models, int p_Page, int p_PerPage) where TModel : PaginatedModel<TSubModel>, new();
    }
}
