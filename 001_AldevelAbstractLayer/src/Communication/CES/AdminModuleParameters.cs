/*
 * Carries the settings an admin module needs for one target. These are a delegate yielding the
 * server URL, the target site, whether users are expanded, the foreign keys configuration and the
 * field names ignored for ranking. Every value is set once in the constructor, since the setters
 * are private.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Configuration.ForeignKeys;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Communication.CES
{
    public class AdminModuleParameters
    {
        /// <summary>
        /// The target site must be non-empty, and the delegate, configuration and list must be
        /// non-null. ExpandUsers, being a bool, needs no check.
        /// </summary>
        public AdminModuleParameters(Func<string> p_GetServerUrl, string p_TargetSite, bool p_ExpandUsers, ForeignKeysConfiguration p_ForeignKeysConfiguration, IList<string> p_RankingIgnoredFields)
        {           
            Precondition.NotNull(p_GetServerUrl, () => p_GetServerUrl);
            Precondition.NotEmpty(p_TargetSite, () => p_TargetSite);
            Precondition.NotNull(p_ForeignKeysConfiguration, () => p_ForeignKeysConfiguration);
            Precondition.NotNull(p_RankingIgnoredFields, () => p_RankingIgnoredFields);

            GetServerUrl = p_GetServerUrl;
            TargetSite = p_TargetSite;
            ExpandUsers = p_ExpandUsers;
            ForeignKeysConfiguration = p_ForeignKeysConfiguration;
            RankingIgnoredFields = p_RankingIgnoredFields;
        }

        /// <summary>
        /// Kept as a delegate, so the URL is produced each time it is invoked rather than fixed at
        /// construction.
        /// </summary>
        public Func<string> GetServerUrl { get; private set; }
        public string TargetSite { get; private set; }
        public bool ExpandUsers { get; private set; }
        public ForeignKeysConfiguration ForeignKeysConfiguration { get; private set; }
        /// <summary>
        /// The list reference is stored as given, so later changes the caller makes to that list
        /// show through here.
        /// </summary>
        public IList<string> RankingIgnoredFields { get; private set; }
    }
}
