/*
 * Runs before index fields are updated and marks the profile card fields as multi-valued. Process
 * first checks that the args are valid and that the named index is an Aldevel index with
 * IndexAnalyticsFields enabled. It then queries the current database for profile items and derives
 * two field names from each profile name. Every configured field whose Sitecore field name matches
 * one of those names, ignoring case, gets IsMultiValue set. Any exception is logged and swallowed
 * so the pipeline continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Documents;

namespace Aldevel.SearchProvider.Analytics.Processors
{
    /// <summary>
    /// Marks the profile card fields of every profile as multi-valued before the index fields are
    /// updated, but only for Aldevel indexes that index analytics fields.
    /// </summary>
    public class SetProfileCardFieldsConfiguration : IProcessor<AldevelBeforeUpdatingIndexFieldsPipelineArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly IProfilesQueryBuilder m_ProfilesQueryBuilder;
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        private readonly IProfileUtilities m_ProfileUtilities;

        /// <summary>
        /// The parameterless constructor builds default collaborators; the internal one takes them
        /// injected, and each must be non-null.
        /// </summary>
        public SetProfileCardFieldsConfiguration()
            : this
            (
                new SitecoreContextWrapper(),
                new ProfilesQueryBuilder(),
                new AldevelIndexFetcher(),
                new ProfileUtilities()
            )
        { }

        internal SetProfileCardFieldsConfiguration(ISitecoreContext p_SitecoreContext,
            IProfilesQueryBuilder p_ProfilesQueryBuilder,
            IAldevelIndexFetcher p_AldevelIndexFetcher,
            IProfileUtilities p_ProfileUtilities)
        {
            Precondition.NotNull(() => p_SitecoreContext);
            Precondition.NotNull(() => p_ProfilesQueryBuilder);
            Precondition.NotNull(() => p_AldevelIndexFetcher);
            Precondition.NotNull(() => p_ProfileUtilities);

            m_SitecoreContext = p_SitecoreContext;
            m_ProfilesQueryBuilder = p_ProfilesQueryBuilder;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            m_ProfileUtilities = p_ProfileUtilities;
        }

        public void Process(AldevelBeforeUpdatingIndexFieldsPipelineArgs p_Args)
        {
            Precondition.NotNull(() => p_Args);

            // An exception partway through leaves fields already processed marked and the rest
            // untouched.
            try
            {
                if (p_Args.IsValid && ShouldProcessPipelineForIndex(p_Args.IndexName))
                {
                    IList<string> profileFields = GetPatternFieldNames().ToList();
                    // With no profile items the list is empty and no field is changed.
                    if (profileFields.Any())
                    {
                        // Every matching field is set and logged at debug level, including fields
                        // that were already multi-valued.
                        p_Args.Fields
                            .Where(field => IsProfileCardField(field, profileFields))
                            .ForEach(field => {
                                s_Logger.Debug("The field \"{0}\" has been set as a multi-value field.", field.AldevelFieldName);
                                field.IsMultiValue = true;
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                s_Logger.Error("An unhandled exception occurred when configuring the profile card fields. The pipeline execution will continue.", ex);
            }
        }

        /// <summary>
        /// Returns false, with a warning, when the index is missing or is not a Aldevel index.
        /// Otherwise returns the IndexAnalyticsFields setting.
        /// </summary>
        private bool ShouldProcessPipelineForIndex(string p_IndexName)
        {
            bool shouldProcess = false;
            var index = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);
            if (index != null)
            {
                // A non-null index whose configuration is not an AldevelIndexConfiguration falls
                // through to the warning branch.
                var config = index.Configuration as Framework.Configuration.AldevelIndexConfiguration;
                if (config != null)
                {
                    shouldProcess = config.IndexAnalyticsFields;
                }
                else
                {
                    s_Logger.Warn("The search index for the name \"{0}\" is not a Aldevel index. The pipeline will continue.", p_IndexName);
                }
            }
            else
            {
                s_Logger.Warn("Could not get the search index for the name \"{0}\". The pipeline will continue.", p_IndexName);
            }
            return shouldProcess;
        }

        private IEnumerable<string> GetPatternFieldNames()
        {
            var profilesQuery = m_ProfilesQueryBuilder.BuildProfilesQuery();
            // The query runs against the current context database, and the name of each returned
            // profile item is read through the profile utilities.
            var profiles = m_SitecoreContext.GetCurrentDatabase().SelectItems(profilesQuery);
            // Example: two profiles give four names, the card field and then the card name field
            // for each, in profile order.
            return profiles.Select(profile => m_ProfileUtilities.GetProfileName(profile))
                .SelectMany(ExpandProfileNameToProfileCardFieldNames)
                .ToList();
        }

        private IEnumerable<string> ExpandProfileNameToProfileCardFieldNames(string p_ProfileName)
        {
            return new[] {AnalyticsFieldNameFormatter.GetProfileCardField(p_ProfileName), AnalyticsFieldNameFormatter.GetProfileCardNameField(p_ProfileName)};
        }

        /// <summary>
        /// Compares without case against the Sitecore field name, not the Aldevel field name.
        /// </summary>
        private bool IsProfileCardField(FieldConfig p_FieldConfig, IList<string> p_ProfileFields)
        {
            // True if any name in the list matches; an empty list gives false.
            return p_ProfileFields.Any(field => StringUtilities.EqualsIgnoreCase(field, p_FieldConfig.SitecoreFieldName));
        }
    }
}
