/*
 * Wraps Sitecore's static ContentSearchManager behind an interface and turns its failures into
 * framework exceptions. Reading the index list rethrows any error as InvalidOperationException.
 * Index lookups translate Sitecore's index-not-found error into IndexNotFoundException and rethrow
 * every other error unchanged.
 */
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.ContentSearch
{
    public class ContentSearchManagerWrapper : IContentSearchManager
    {
        /// <summary>
        /// Sitecore's exception is recognized by its type name, compared ignoring case, rather than
        /// by a type reference.
        /// </summary>
        private const string INDEX_NOT_FOUND_TYPE_NAME = "IndexNotFoundException";

        public IEnumerable<ISearchIndex> Indexes
        {
            get
            {
                try
                {
                    return ContentSearchManager.Indexes;
                }
                catch (Exception exc)
                {
                    // When Sitecore search configuration is invalid.
                    throw new InvalidOperationException("Unable to load Sitecore indexes in Aldevel for Sitecore", exc);
                }
            }
        }

        public ISearchIndex GetIndex(IIndexable p_Indexable)
        {
            Precondition.NotNull(p_Indexable, () => p_Indexable);

            try
            {
                return ContentSearchManager.GetIndex(p_Indexable);
            }
            catch (Exception exc)
            {
                HandleIndexNotFoundException(exc);
                // Reached only when the helper did not throw. The bare throw keeps the original
                // exception and its stack trace.
                throw;
            }
        }

        public ISearchIndex GetIndex(string p_IndexName)
        {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            try
            {
                return ContentSearchManager.GetIndex(p_IndexName);
            }
            catch (Exception exc)
            {
                HandleIndexNotFoundException(exc);
                throw;
            }
        }

        public bool IndexExists(string p_IndexName)
        {
            // Names are compared exactly, with case. Going through Indexes means a broken search
            // configuration surfaces as InvalidOperationException.
            return Indexes.Any(index => index.Name.Equals(p_IndexName));
        }

        private void HandleIndexNotFoundException(Exception exc)
        {
            // The exception must both derive from ArgumentException and carry the expected type
            // name. Anything else returns so the caller rethrows it.
            if (exc is ArgumentException && StringUtilities.EqualsIgnoreCase(exc.GetType().Name, INDEX_NOT_FOUND_TYPE_NAME))
            {
                throw new IndexNotFoundException(exc.Message, exc);
            }

        }
    }
}
