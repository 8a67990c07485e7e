/*
 * Sorts readable access rules into two lists by permission type, keeping input order: Access rules
 * go to the grant list and Inheritance rules go to the inherited list. The pair is then wrapped in
 * a SplitAccessRules. Any other permission type is logged as an error through the class-wide
 * logger and ends the split.
 */
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents help utilities for working with access rules.
    /// </summary>
    public abstract class AccessRulesUtilities
    {
        #region Public members

        #region Methods

        #region Static Methods
        /// <summary>
        /// Splits readable access rules.
        /// </summary>
        /// <param name="p_Rules">Readable access rules.</param>
        /// <returns>Split access rules.</returns>
        public static SplitAccessRules SplitRules(IEnumerable<IndexableReadAccessRule> p_Rules)
        {
            // A null sequence fails this precondition, while an empty one yields a
            // SplitAccessRules with two empty lists.
            Precondition.NotNull(p_Rules, () => p_Rules);

            List<IndexableReadAccessRule> grantRules = new List<IndexableReadAccessRule>();
            List<IndexableReadAccessRule> inheritedRules = new List<IndexableReadAccessRule>();

            foreach (IndexableReadAccessRule rule in p_Rules)
            {
                // The two checks exclude each other, so each rule lands in at most one list.
                if (rule.PermissionType == IndexablePermissionType.Access)
                {
                    grantRules.Add(rule);
                }
                else if (rule.PermissionType == IndexablePermissionType.Inheritance)
                {
                    inheritedRules.Add(rule);
                }
                else
                {
                    string errorMessage = string.Format(
                        "A rule with an unrecognized permission type has been encountered : {0}",
                        rule.PermissionType);

                    s_Logger.Error(errorMessage);

                    // Rules already sorted are dropped: for three rules where the second has an
                    // unknown type, the caller gets null rather than a partial split.
                    return null;
                }
            }

            return new SplitAccessRules(grantRules, inheritedRules);
        }
        #endregion
        #endregion

        #endregion
        #region Private / protected members

        #region Fields
        /// <summary>
        /// Internal logger
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Consructor
        /// <summary>
        /// Initializes new instance of <see cref="AccessRulesUtilities"/> class.
        /// </summary>
        protected AccessRulesUtilities()
        {
        }
        #endregion
        #endregion
    }
}
