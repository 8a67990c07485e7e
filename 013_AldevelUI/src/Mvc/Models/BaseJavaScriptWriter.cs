using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Aldevel.Framework;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// Serializes the object from GetObjectToSerialize with JavaScriptSerializer, then wraps it in
    /// extra script from OnAfterObjectIsSerialized when that script is not blank.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class BaseJavaScriptWriter<T> : IJavaScriptWriter<T>
    {
        #region Constants

        /// <summary>
        /// The regex that identifies the places in the serialized Json string where an extra space must be inserted in order for the object to be constructed correctly by the Javascript API.
        /// </summary>
        private const string SPACE_INSERTION_OPPORTUNITY_MATCHING_PATTERN = @"([^\\]"")(,|:)";

        /// <summary>
        /// The replacement pattern for positions identified by <see cref="SPACE_INSERTION_OPPORTUNITY_MATCHING_PATTERN"/>.
        /// </summary>
        private const string SPACE_INSERTION_OPPORTUNITY_REPLACEMENT_PATTERN = "$1 $2 ";

        #endregion

        protected abstract object GetObjectToSerialize(T p_Instance);

        /// <summary>
        /// Get the Javascript object representing the passed <paramref name="p_Instance"/>
        /// </summary>
        /// <param name="p_Instance">Instance of object from which a Javascript representation must be created.</param>
        /// <returns></returns>
        public string GetJavaScriptObject(T p_Instance)
        {
            Precondition.NotNull(p_Instance, () => p_Instance);
            var l_JsonSerializer = new JavaScriptSerializer();
            var l_JsonString = l_JsonSerializer.Serialize(GetObjectToSerialize(p_Instance));
            // The hook runs before the regex, and its script is inserted as is, without the space
            // insertion.
            var l_AdditionalSerializedInformation = OnAfterObjectIsSerialized(p_Instance);
            // For example, {"n":1,"m":"x"} becomes {"n" : 1,"m" : "x"}. The comma after 1 gets no
            // spaces because no quote precedes it.
            l_JsonString = Regex.Replace(l_JsonString, SPACE_INSERTION_OPPORTUNITY_MATCHING_PATTERN, SPACE_INSERTION_OPPORTUNITY_REPLACEMENT_PATTERN);
            var l_Output = l_JsonString;

            if (!string.IsNullOrWhiteSpace(l_AdditionalSerializedInformation))
            {
                // call binds this to the object literal and passes no argument, so the extra
                // script must use this, and obj stays undefined.
                l_Output = $"(function(obj) {{ {l_AdditionalSerializedInformation}; return this; }}.call({l_JsonString}))";
            }

            return l_Output;
        }

        protected virtual string OnAfterObjectIsSerialized(T p_Instance)
        {
            return "";
        }

        protected string FormatDate(DateTime p_Date)
        {
            return p_Date.ToString("yyyy-MM-dd");
        }
    }
}
