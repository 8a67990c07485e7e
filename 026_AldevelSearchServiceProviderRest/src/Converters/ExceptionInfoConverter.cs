/*
 * Turns the REST exception block into a QueryResultsExceptionInfo, and it still returns a result
 * when no block was sent.
 */
using Aldevel.Framework.SearchService;

namespace Aldevel.SearchServiceProvider.Rest.Converters
{
    public class ExceptionInfoConverter : IExceptionInfoConverter
    {
        public QueryResultsExceptionInfo Convert(Aldevel.SearchProvider.Rest.Serialization.ExceptionInfo p_Source)
        {
            // A null source is replaced by a freshly constructed instance, so the result's Code
            // and Context come from that instance's defaults instead of an exception being thrown.
            Aldevel.SearchProvider.Rest.Serialization.ExceptionInfo exception = p_Source ?? new Aldevel.SearchProvider.Rest.Serialization.ExceptionInfo();

            return new QueryResultsExceptionInfo()
            {
                Code = (QueryResultsExceptionCodeEnum)exception.Code,
                Context = exception.Context
            };
        }
    }
}
