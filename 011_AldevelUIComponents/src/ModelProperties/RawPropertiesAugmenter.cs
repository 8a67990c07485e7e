/*
 * Copies extra attributes from a raw parameter into a raw property dictionary and rewrites each
 * attribute name into a lower-case, hyphenated key. AugmentFromRawParameters reads the
 * "AdditionalDataAttributes" parameter and passes it to the injected converter. It treats the
 * result as a string dictionary and writes every entry into p_RawProperties under the rewritten
 * key. An existing key is overwritten, and the overwrite is logged at debug level.
 * ToPropertyKeyFormat and UpperCaseToHyphen do the key rewrite one character at a time.
 */
namespace Aldevel.UI.Components.ModelProperties
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Log;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;

    public class RawPropertiesAugmenter : IRawPropertiesAugmenter
    {
        private readonly ISitecorePropertyConverter m_AdditionalAttributesPropertyConverter;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Uses a NameValuePropertyConverter when no converter is supplied.
        /// </summary>
        public RawPropertiesAugmenter() : this(new NameValuePropertyConverter())
        {
        }

        public RawPropertiesAugmenter(ISitecorePropertyConverter p_AdditionalAttributesPropertyConverter)
        {       
            // Preconditions
            Precondition.NotNull(p_AdditionalAttributesPropertyConverter, () => p_AdditionalAttributesPropertyConverter);

            m_AdditionalAttributesPropertyConverter = p_AdditionalAttributesPropertyConverter;
        }

        public void AugmentFromRawParameters(IDictionary<string, string> p_RawParameters, IDictionary<string, string> p_RawProperties)
        {
            string additionalAttributes;
            // TryGetValue leaves the local null when the key is absent, so a missing parameter, or
            // one stored with a null value, leaves p_RawProperties untouched.
            p_RawParameters.TryGetValue("AdditionalDataAttributes", out additionalAttributes);
            if (additionalAttributes != null)
            {
                // HACK: The sitecore property converters only returns the type of the interface set as return type, so we must make this normal function call on dynamic
                //       so that the runtime determines correctly which overload has to be used.
                dynamic convertedAdditionalDataAttributes = m_AdditionalAttributesPropertyConverter.Convert(p_RawParameters["AdditionalDataAttributes"]);
                // Assigning the dynamic result converts it at run time; if the converter returns
                // something that is not an IDictionary<string, string>, this line throws instead
                // of skipping the attributes.
                IDictionary<string, string> additionalDataAttributes = convertedAdditionalDataAttributes;

                foreach (KeyValuePair<string, string> property in additionalDataAttributes)
                {
                    string key = ToPropertyKeyFormat(property.Key);
                    if (p_RawProperties.ContainsKey(key))
                    {
                        s_Logger.Debug("The additional data attribute '" + key + "' is already present in the list of attributes. Its value will be overridden with '" + property.Value + "' by the additional attribute named '" + property.Key + "'.");
                    }
                    // The indexer adds or replaces. Two source names that rewrite to the same key,
                    // such as "dataId" and "DataId", both become "data-id", and the one enumerated
                    // last wins.
                    p_RawProperties[key] = property.Value;
                }
            }
        }

        private string ToPropertyKeyFormat(string p_Input)
        {
            // Joins the per-character strings. For example, "dataSourceId" becomes
            // "data-source-id", and "ABC" becomes "a-b-c".
            return string.Concat(p_Input.Select(UpperCaseToHyphen));
        }

        private string UpperCaseToHyphen(char p_Letter, int p_Index)
        {
            // Index 0 never gets a hyphen, so a leading capital is only lower-cased: "Title"
            // becomes "title", not "-title".
            return p_Index > 0 && char.IsUpper(p_Letter) ? "-" + char.ToLowerInvariant(p_Letter).ToString() : char.ToLowerInvariant(p_Letter).ToString();
        }
    }
}
