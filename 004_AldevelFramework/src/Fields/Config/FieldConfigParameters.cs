/*
 * Field configuration switches as single-bit flags combined with |; for example IsFacet |
 * IsSortable is 1 + 4 = 5, and HasFlag(IsSortable) tests bit 4.
 */
using System;

namespace Aldevel.Framework.Fields.Config
{
    [Flags]
    public enum FieldConfigParameters
    {
        IsFacet = 1,
        IsMultiValue = 2,
        IsSortable = 4,
        UseForRanking = 8,
        IsUseForRankingDefined = 16,
        UseStemming = 32,
        UseCacheForComputedFacet = 64, 
        UseCacheForNestedQuery = 128, 
        UseCacheForNumericQuery = 256, 
        UseCacheForSort = 512,
        IsIncludedFreeText = 2048,
        IsIncludedForFieldQueries = 4096,
        IsDisplayField = 8192,
        IsSourceSpecificDefined = 16384,
        IsSourceSpecific = 32768
    }
}
