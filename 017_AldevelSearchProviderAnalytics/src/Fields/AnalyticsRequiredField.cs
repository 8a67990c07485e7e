/*
 * Pairs a field name with a function that produces its value when the document lacks that field.
 */
using Aldevel.Framework.CNL;
using System;
using System.Linq.Expressions;

namespace Aldevel.SearchProvider.Analytics.Fields
{
    public class AnalyticsRequiredField
    {
        #region Public Properties

        public Func<object> DefaultValueFunction { get; set; }
        public string Name { get; set; }

        #endregion
    }
}
