/*
 * Turns the content profiles behind each search profile into ranking expressions and appends them
 * to the pipeline arguments. For each profile that has a pattern, Process finds the matching
 * content profile through the tracking delegate and works out its dominant keys. It then builds
 * one bell-shaped term for each key with a positive percent value and sums a profile's terms into
 * a single ranking function. Profiles without a pattern, without a matching content profile or
 * without positive keys add nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.AutomaticBoosting;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.SearchProvider.QueryUtilities;
using Precondition = Aldevel.Framework.CNL.Precondition;

namespace Aldevel.SearchProvider.Processors {
    public class AutomaticBoostingProcessor : IProcessor<AutomaticBoostingPipelineArgs> {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Converts between fractional key values and the percentage-based boosting parameters, so
        /// a key value of 0.3 becomes a base boosting value of 30.
        /// </summary>
        private const int PERCENTAGE_DENOMINATOR = 100;


        public void Process(AutomaticBoostingPipelineArgs p_Args) {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            foreach (var profile in p_Args.Profiles) {
                // Skip profiles that don't have pattern
                if(string.IsNullOrEmpty(profile.PatternName)) continue;

                // A null result means no content profile of that name exists for the pattern, and
                // the profile is skipped.
                var contentProfile = GetContentProfile(p_Args, profile);

                if (contentProfile == null) continue;

                // Influence scaling applies only when the profile has its own entry; otherwise
                // default parameters still supply the weight and the dominant-key scaling.
                var shouldAddBoostingInfluence = p_Args.ProfilesBoostingParameters.ContainsKey(profile.ProfileName);
                var profileBoostingParameters = GetProfileBoostingParameters(p_Args.ProfilesBoostingParameters, profile.ProfileName);

                // The keys are copied into a list so the dominance check and the term building
                // both read the same snapshot. Dominance is decided over all keys, including those
                // with a zero value.
                var ContentProfileKeys = contentProfile.Keys.ToList();
                var dominantKeys = GetDominantKeys(ContentProfileKeys);
                var functionParameters =
                    from key in ContentProfileKeys
                    where KeyIsValid(key)
                    let boostingQueryFunctionParameters = GetBoostingQueryFunctionParametersFromContentProfileKey(key, dominantKeys, profileBoostingParameters, shouldAddBoostingInfluence)
                    let profileKeyPercentField = p_Args.FieldNameTranslator.TranslateToAldevelFormat(AnalyticsFieldNameFormatter.GetProfileKeyPercentField(contentProfile.Name, boostingQueryFunctionParameters.KeyName), true)
                    select FormatBoostingQueryFunctionParameters(profileKeyPercentField, boostingQueryFunctionParameters);

                var profileFunctionParametersList = functionParameters.ToList();
                // Without this check a profile with no positive keys would add an empty ranking
                // function.
                if (!profileFunctionParametersList.Any()) continue;

                // Terms are summed, so two keys give "exp(...)*30 + exp(...)*10".
                var rankingFunction = string.Join(" + ", profileFunctionParametersList);
                p_Args.RankingFunctions.Add(AldevelQueryCreator.CreateQRF(rankingFunction, true));
            }

            s_Logger.TraceExiting("Process");
        }

        private bool KeyIsValid(IContentProfileKey p_Key) {
            // Keys with zero or negative percent values produce no ranking term.
            return p_Key.PercentValue > 0;
        }

        private ProfileBoostingParameters GetProfileBoostingParameters(IDictionary<string, ProfileBoostingParameters> p_ProfilesBoostingParameters, string p_ProfileName) {
            return p_ProfilesBoostingParameters.ContainsKey(p_ProfileName) ? p_ProfilesBoostingParameters[p_ProfileName] : new ProfileBoostingParameters();
        }

        private BoostingQueryFunctionParameters GetBoostingQueryFunctionParametersFromContentProfileKey(IContentProfileKey p_ContentProfileKey,
                                                                                                        IEnumerable<IContentProfileKey> dominantKeys,
                                                                                                        ProfileBoostingParameters p_ProfileBoostingParameters,
                                                                                                        bool p_ShouldAddBoostingInfluence) {
            var keyValue = p_ContentProfileKey.PercentValue;
            // The raw fraction is kept as KeyValue, the centre of the curve, while this scaled
            // copy becomes its height.
            double boostingValue = keyValue * PERCENTAGE_DENOMINATOR;

            if (p_ShouldAddBoostingInfluence) {
                boostingValue *= p_ProfileBoostingParameters.BoostingInfluence / PERCENTAGE_DENOMINATOR;
            }

            /* In some cases, we may need to boost maximal keys further than other keys because these keys
             * contain relevant information about the patterns. This is why they are dominant.
             * We can simply multiply the boostValue by a coefficient
             */
            if (dominantKeys.Any(dominantKey => dominantKey.ID == p_ContentProfileKey.ID)) {
                // The height is multiplied by one plus the influence percentage, so the boost only
                // adds to the plain value.
                boostingValue *= (1 + p_ProfileBoostingParameters.DominantKeysBoostingInfluence/PERCENTAGE_DENOMINATOR);
            }

            return new BoostingQueryFunctionParameters {
                KeyName = p_ContentProfileKey.Name,
                KeyValue = keyValue,
                BoostingWeight = p_ProfileBoostingParameters.BoostingWeightRange / PERCENTAGE_DENOMINATOR,
                BoostingValue = boostingValue
            };
        }

        private string FormatBoostingQueryFunctionParameters(string p_FieldName, BoostingQueryFunctionParameters p_BoostingQueryFunctionParameters) {
            // For field F, key value 0.3, weight w and boosting value 30, this gives
            // "exp(-(F-0.3)^2/(2*w))*30". The term peaks at 30 when F equals 0.3 and falls off as
            // F moves away, with w setting how quickly. Invariant culture keeps '.' as the decimal
            // separator in the query text.
            return string.Format("exp(-({0}-{1})^2/(2*{2}))*{3}",
                p_FieldName,
                p_BoostingQueryFunctionParameters.KeyValue.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p_BoostingQueryFunctionParameters.BoostingWeight.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p_BoostingQueryFunctionParameters.BoostingValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private IContentProfile GetContentProfile(AutomaticBoostingPipelineArgs p_Args, IProfile p_Profile) {
            // SingleOrDefault matches profile names ignoring case and throws if more than one
            // content profile matches.
            return p_Args.TrackingFieldDelegate(p_Profile.PatternId, p_Args.Database).Profiles.SingleOrDefault(prof => prof.Name.Equals(p_Profile.ProfileName, StringComparison.OrdinalIgnoreCase));
        }

        /*
         * A key is dominant if it's greater than 0.05 and if the value it holds is the greatest percent value of all other keys of a profile
         */
        private static readonly decimal DOMINANT_VALUE_THRESHOLD = (decimal) 0.05;
        private IEnumerable<IContentProfileKey> GetDominantKeys(IEnumerable<IContentProfileKey> p_Keys) {
            // The empty check comes first, because FirstOrDefault on an empty sequence would
            // return null and the PercentValue access would fail.
            if (!p_Keys.Any()) return Enumerable.Empty<IContentProfileKey>();
            // For keys 0.4, 0.4 and 0.2, both 0.4 keys are dominant. If the highest value is 0.04,
            // no key is dominant.
            var dominantValue = Convert.ToDecimal(p_Keys.OrderByDescending(x=>x.PercentValue).FirstOrDefault().PercentValue);
            // This query is deferred and runs again each time a key is checked for dominance.
            return p_Keys.Where(x => dominantValue > DOMINANT_VALUE_THRESHOLD && Convert.ToDecimal(x.PercentValue) == dominantValue);
        }


        private class BoostingQueryFunctionParameters {
            public string KeyName { get; set; }
            public double KeyValue { get; set; }
            public double BoostingValue { get; set; }
            public double BoostingWeight { get; set; }
        }
    }
}
