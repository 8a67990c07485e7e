/*
 * Adapts any single-item converter into a converter for whole sequences, so per-item converters
 * can be reused for list properties.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class ListConverter<TSource, TTarget> : IConverter<IEnumerable<TSource>, IList<TTarget>>
    {
        /// <summary>
        /// This item converter is called once per source element, in the source order.
        /// </summary>
        private readonly IConverter<TSource, TTarget> m_ItemConverter;

        public ListConverter(IConverter<TSource, TTarget> p_ItemConverter)
        {
            Precondition.NotNull(p_ItemConverter, () => p_ItemConverter);

            m_ItemConverter = p_ItemConverter;
        }
        public IList<TTarget> Convert(IEnumerable<TSource> p_Source)
        {
            // The sequence is materialized with ToList, so the caller gets an independent list and
            // not a lazy query.
            return p_Source.SelectOrDefault(m_ItemConverter.Convert).ToList();
        }
    }
}
