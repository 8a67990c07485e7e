using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Utilities;
using Aldevel.Framework.CNL;
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Represents the results of a query.
    /// </summary>
    /// <typeparam name="TElement">
    /// The type of the element. An example would be typeof(Item).
    /// </typeparam>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelSearchResults<TElement>
    {
        #region Fields

        private readonly IAldevelSearchContext m_Context;
        private readonly IIndexDocumentPropertyMapper<QueryResult> m_DocMapper;
        private readonly IList<QueryResult> m_Results;
        private readonly SelectMethod m_SelectMethod;
        private readonly IEnumerable<IFieldQueryTranslator> m_VirtualFieldProcessors;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AldevelSearchResults{TElement}" /> class.
        /// </summary>
        /// <param name="p_Context">The search context.</param>
        /// <param name="p_DocumentTypeMapper">The document type mapper.</param>
        /// <param name="p_Results">The search results.</param>
        /// <param name="p_SelectMethod">The select method applied.</param>
        /// <param name="p_VirtualFieldProcessors">The virtual field processors.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If they are not present:
        /// - p_Context
        /// </exception>
        public AldevelSearchResults(IAldevelSearchContext p_Context, IIndexDocumentPropertyMapper<QueryResult> p_DocumentTypeMapper, IList<QueryResult> p_Results, SelectMethod p_SelectMethod, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors)
        {
            // Only the context is checked. The mapper, results, select method and virtual field
            // processors are stored exactly as given.
            Precondition.NotNull(p_Context, () => p_Context);

            m_Context = p_Context;
            m_VirtualFieldProcessors = p_VirtualFieldProcessors;
            m_Results = p_Results;
            m_SelectMethod = p_SelectMethod;
            m_DocMapper = p_DocumentTypeMapper;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The element at position p_Index.
        /// </summary>
        /// <param name="p_Index">
        /// The p_Index.
        /// </param>
        /// <returns>
        /// Returns the element at position p_Index. 
        /// </returns>
        public TElement ElementAt(int p_Index)
        {
            // The valid range is 0 to Count - 1. A negative or past-the-end index throws
            // IndexOutOfRangeException before any mapping takes place.
            if (p_Index < 0 || p_Index >= m_Results.Count)
            {
                throw new IndexOutOfRangeException();
            }

            // Nothing is cached: each call maps the raw hit again using the select method, virtual
            // field processors and the context's security options.
            return m_DocMapper.MapToType<TElement>(m_Results[p_Index], m_SelectMethod, m_VirtualFieldProcessors, null, m_Context.SecurityOptions);
        }

        /// <summary>
        /// The element at position p_Index.
        /// </summary>
        /// <param name="p_Index">
        /// The p_Index.
        /// </param>
        /// <returns>
        /// Returns the element at position p_Index or <see langword="default"/>(<typeparamref name="TElement"/>) if the position is out of bounds. 
        /// </returns>
        public TElement ElementAtOrDefault(int p_Index)
        {
            var result = default(TElement);
            // An out-of-range index skips mapping and returns default. For example, index 5 on 3
            // results gives default(TElement).
            if (p_Index >= 0 && p_Index < m_Results.Count)
            {
              result = m_DocMapper.MapToType<TElement>(m_Results[p_Index], m_SelectMethod, m_VirtualFieldProcessors, null, m_Context.SecurityOptions);
            }
            return result;
        }

        /// <summary>
        /// The first.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// The sequence of results is empty.
        /// </exception>
        /// <returns>The first element of the results.
        /// </returns>
        public TElement First()
        {
            // The empty check comes first so that an empty result set throws the same
            // InvalidOperationException message that LINQ's First uses.
            if (!m_Results.Any())
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }

            return ElementAt(0);
        }

        /// <summary>
        /// Returns the first element in the sequence of results or <see langword="default"/>(<typeparamref name="TElement"/>) if the sequence of results is empty.
        /// </summary>
        public TElement FirstOrDefault()
        {
            var result = default(TElement);
            // With no hits, default(TElement) is returned without calling the mapper.
            if (m_Results.Any())
            {
                result = ElementAt(0);
            }
            return result;
        }

        /// <summary>
        /// Gets the search hits.
        /// </summary>
        public IEnumerable<SearchHit<TElement>> GetSearchHits()
        {
            var hits = new List<SearchHit<TElement>>();

            // A null result list yields an empty list instead of throwing.
            if (m_Results == null)
            {
                return hits;
            }

            // Mapping is eager: every hit is mapped now and paired with its score from the index.
            m_Results.ForEach(result => hits.Add(new SearchHit<TElement>(result.Score, m_DocMapper.MapToType<TElement>(result, m_SelectMethod, m_VirtualFieldProcessors, null, m_Context.SecurityOptions))));

            return hits;
        }

        /// <summary>
        /// Gets the search results.
        /// </summary>
        public IEnumerable<TElement> GetSearchResults()
        {
            // Mapping is deferred until enumeration, and each enumeration maps the hits again. A
            // null result list gives an empty sequence.
            if (m_Results != null)
            {
                foreach (QueryResult r in m_Results)
                {
                    yield return m_DocMapper.MapToType<TElement>(r, m_SelectMethod, m_VirtualFieldProcessors, null, m_Context.SecurityOptions);
                }
            }
        }

        /// <summary>
        /// The last.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// The sequence of results is empty.
        /// </exception>
        /// <returns>
        /// The last element of the results.
        /// </returns>
        public TElement Last()
        {
            if (!m_Results.Any())
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }

            // The last position is Count - 1. For example, 10 results map the element at index 9.
            return ElementAt(m_Results.Count - 1);
        }

        /// <summary>
        /// Returns the last element in the sequence of results or <see langword="default"/>(<typeparamref name="TElement"/>) if the sequence of results is empty. 
        /// </summary>
        public TElement LastOrDefault()
        {
            var result = default(TElement);
            if (m_Results.Any())
            {
                result = ElementAt(m_Results.Count - 1);
            }
            return result;
        }


        /// <summary>
        /// Gets the single result in the sequence of search results.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">The sequence of results is empty or sequence contains more than one element.</exception>
        /// <returns>
        /// The single element of the input sequence. If
        /// the sequence contains no elements, an <see cref="T:System.InvalidOperationException" /> is
        /// thrown. If there is more than one element in the
        /// sequence, an <see cref="T:System.InvalidOperationException" /> is thrown.
        /// </returns>
        public TElement Single()
        {
            // Zero hits throw, more than one hit throws, and only exactly one hit is mapped and
            // returned.
            if (m_Results.Count < 1)
            {
                throw new InvalidOperationException("Sequence contains no elements");
            }

            if (m_Results.Count > 1)
            {
                throw new InvalidOperationException("Sequence contains more than one element");
            }

            return this.m_DocMapper.MapToType<TElement>(m_Results[0], this.m_SelectMethod, this.m_VirtualFieldProcessors, null, this.m_Context.SecurityOptions);
        }

        /// <summary>
        /// Returns the first result in the sequence of search results, or the default value
        /// if no element is found.
        /// </summary>
        public TElement SingleOrDefault()
        {
            // Whenever at least one hit exists, the first hit at index 0 is mapped and returned.
            // With zero hits, default(TElement) is returned.
            var result = default(TElement);
            if (m_Results.Count > 0)
            {
                result = m_DocMapper.MapToType<TElement>(m_Results[0], m_SelectMethod, m_VirtualFieldProcessors, null, m_Context.SecurityOptions);
            }
            return result;
        }

        #endregion
    }
}
