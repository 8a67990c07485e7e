/*
 * Generic container for a query response: the result list of T plus group-by results, query
 * corrections, debug and exception details, timings, counts and the untyped OriginalQueryResults.
 * The constructor fills every reference property except OriginalQueryResults with a new empty
 * object or list through the checked setters, so a fresh response can be read without null checks.
 * The non-generic QueryResults fixes T to QueryResult.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.SearchService
{
    public class QueryResults<T>
    {
        private QueryResultsDebugInfo m_DebugInfo;
        private QueryResultsExceptionInfo m_ExceptionInfo;
        private IList<GroupByResult> m_GroupByResults;
        private IList<QueryCorrection> m_QueryCorrections;
        private IList<T> m_Results;

        public QueryResultsDebugInfo Debug
        {
            get { return m_DebugInfo; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_DebugInfo = value;
            }
        }

        public TimeSpan Duration { get; set; }

        public QueryResultsExceptionInfo Exception
        {
            get { return m_ExceptionInfo; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_ExceptionInfo = value;
            }
        }

        public IList<GroupByResult> GroupByResults
        {
            get { return m_GroupByResults; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_GroupByResults = value;
            }
        }

        public TimeSpan IndexDuration { get; set; }

        /// <summary>
        /// Typed object, so it carries whatever the caller stores with no typing; it stays null
        /// unless assigned.
        /// </summary>
        public object OriginalQueryResults { get; set; }

        public IList<QueryCorrection> QueryCorrections
        {
            get { return m_QueryCorrections; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_QueryCorrections = value;
            }
        }

        public IList<T> Results
        {
            get { return m_Results; }

            set
            {
                CNL.Precondition.NotNull(value, () => () => value);
                m_Results = value;
            }
        }

        public uint TotalCount { get; set; }

        /// <summary>
        /// TotalCount and TotalCountFiltered are set independently; nothing here keeps them
        /// consistent with each other or with Results.Count.
        /// </summary>
        public uint TotalCountFiltered { get; set; }

        public QueryResults()
        {
            Debug = new QueryResultsDebugInfo();
            Exception = new QueryResultsExceptionInfo();
            GroupByResults = new List<GroupByResult>();
            QueryCorrections = new List<QueryCorrection>();
            Results = new List<T>();
        }
    }

    public class QueryResults : QueryResults<QueryResult>
    {
    }
}
