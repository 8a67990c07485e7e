// Stand-in for the host's Sitecore.ContentSearch.SearchIndexTerm: a term of an index field and how many documents hold it.
namespace Sitecore.ContentSearch
{
    public class SearchIndexTerm
    {
        public SearchIndexTerm(string term, long documentFrequency)
        {
            Term = term;
            DocumentFrequency = documentFrequency;
        }

        public string Term { get; private set; }

        public long DocumentFrequency { get; private set; }
    }
}
