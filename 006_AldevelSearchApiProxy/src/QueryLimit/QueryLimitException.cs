/*
 * Exception thrown by QueryLimitWindows.IncrementAndValidate when a rate window refuses a query;
 * it builds on the framework's search provider exception.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Search.Api.Proxy.QueryLimit
{
    public class QueryLimitException : AldevelSearchProviderException
    {
        public QueryLimitException(string p_Message) : base(p_Message) { }
        public QueryLimitException(string p_Message, Exception p_Exception) : base(p_Message, p_Exception) { }

        public QueryLimitException()
        {
        }
    }
}
