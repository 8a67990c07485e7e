/*
 * Named int, string and date properties tied to one index and its Sitecore IIndexPropertyStore.
 */
using System;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.Framework.Databases
{
    public interface IIndexDatabaseProperties
    {
        string IndexName { get; }
        IIndexPropertyStore PropertyStore { get; }

        int GetIntValue(string p_PropertyName, int p_DefaultValue);

        /// <summary>
        /// Unlike GetIntValue, the string and date getters take no default argument.
        /// </summary>
        string GetStringValue(string p_PropertyName);

        void SetIntValue(string p_PropertyName, int p_PropertyValue);

        /// <summary>
        /// Each setter comes in two forms, and this form adds a p_DuplicateInPropertyStore flag.
        /// </summary>
        void SetIntValue(string p_PropertyName, int p_PropertyValue, bool p_DuplicateInPropertyStore);

        void SetStringValue(string p_PropertyName, string p_PropertyValue);

        void SetStringValue(string p_PropertyName, string p_PropertyValue, bool p_DuplicateInPropertyStore);

        DateTime GetDateValue(string p_PropertyName);

        void SetDateValue(string p_PropertyName, DateTime p_PropertyValue);

        void SetDateValue(string p_PropertyName, DateTime p_PropertyValue, bool p_DuplicateInPropertyStore);
    }
}
