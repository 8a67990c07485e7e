/*
 * Error code plus context string for a query response; HasError is true for any Code other than
 * NoException.
 */
namespace Aldevel.Framework.SearchService
{
    public class QueryResultsExceptionInfo
    {
        public bool HasError()
        {
            return (Code != QueryResultsExceptionCodeEnum.NoException);
        }

        public QueryResultsExceptionCodeEnum Code { get; set; }

        public string Context { get; set; }
    }
}
