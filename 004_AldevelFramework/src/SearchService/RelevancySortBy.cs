/*
 * Sort choice whose constructor sets SortType to Qre when the flag is true and to Relevancy
 * otherwise.
 */
using System;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class RelevancySortBy : AbstractSortBy
    {
        public RelevancySortBy(bool p_OnlyQre)
        {
            SortType = p_OnlyQre ? SortByTypes.Qre : SortByTypes.Relevancy;
        }
    }
}
