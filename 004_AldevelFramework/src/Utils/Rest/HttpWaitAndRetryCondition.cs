/*
 * Decides whether a retry group applies to a failed call by combining sub-conditions with a
 * logical AND over the current HttpRetryInfo. The string constructor builds three of them: a
 * status-code match, a response-content match and a response-content exclusion.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils.Rest.RetrySubConditions;

namespace Aldevel.Framework.Utils.Rest
{
    public class HttpWaitAndRetryCondition : IHttpWaitAndRetryCondition
    {
        #region P U B L I C  P R O P E R T I E S

        /// <summary>
        /// Evaluated afresh on every IsMatching call, so a lazily built sequence is enumerated
        /// again each time.
        /// </summary>
        internal IEnumerable<IHttpWaitAndRetrySubCondition> SubConditions { get; private set; }

        #endregion

        #region C O N S T R U C T O R S

        public HttpWaitAndRetryCondition(string p_StatusCodes, string p_ResponseMatchPattern, string p_ResponseExceptPattern)
            : this(new IHttpWaitAndRetrySubCondition[] { 
                new ResponseStatusCodeMatch(p_StatusCodes), 
                new ResponseContentMatch(p_ResponseMatchPattern), 
                new ResponseContentDoesNotMatch(p_ResponseExceptPattern) 
            }) { }

        public HttpWaitAndRetryCondition(IEnumerable<IHttpWaitAndRetrySubCondition> p_SubConditions)
        {
            Precondition.NotNull(p_SubConditions, () => p_SubConditions);

            SubConditions = p_SubConditions;
        }
        #endregion

        #region P U B L I C  M E T H O D S

        public bool IsMatching(HttpRetryInfo p_RetryInfo)
        {
            Precondition.NotNull(p_RetryInfo, () => p_RetryInfo);

            // An empty set matches every failure, and All stops at the first sub-condition that
            // rejects.
            return !SubConditions.Any() || SubConditions.All(condition => condition.IsMatching(p_RetryInfo));
        }

        #endregion
    }
}
