/*
 * Rewrites the ClickUri of parsed search results so each one points at an absolute URL for the
 * Sitecore item it references, under the site that item resolves to. Process checks the arguments,
 * finds the index for the context item, translates the "defaulturi" field name and builds the
 * index's source name. It then walks every non-null result, its parent and its children, and each
 * one's attachments. Each is handled by reading the raw URI field, parsing it as an item URI,
 * moving it onto the index's database, loading the item, and resolving its site through a
 * pipeline. The URL is then built while that site's context is switched in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Extensions;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Links;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.SearchProvider.Rest.Pipelines;
using Aldevel.SearchProvider.Rest.Serialization;

using Sitecore.ContentSearch;
using Sitecore.Globalization;

namespace Aldevel.SearchProvider.Rest.Processors.AldevelProcessParsedRestResponse
{
    /// <summary>
    /// Processor that translates the result's ClickUri fields to point toward the current's context site name.
    /// </summary>
    public class ResolveResultClickableUriProcessor : IProcessor<AldevelProcessParsedRestResponseArgs>
    {
        #region Fields
        /// <summary>
        /// Logger object to use.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Collaborators are set once by the internal constructor and never reassigned. The public
        /// parameterless constructor supplies the concrete implementations; the internal one lets
        /// callers inside the assembly pass their own.
        /// </summary>
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        private readonly IDatabaseFactory m_DatabaseFactory;
        private readonly IItemUriFactory m_ItemUriFactory;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly ISiteContextSwitcherFactory m_SiteContextSwitcherFactory;
        #endregion

        /// <summary>
        /// Default constructor.
        /// Constructs an instance of a ResolveResultClickableUriProcessor and initializes its dependencies with default values.
        /// </summary>
        public ResolveResultClickableUriProcessor() :
            this(new UrlUtilities(), new AldevelIndexFetcher(), new DatabaseFactory(), new ItemUriFactory(),
                new PipelineRunnerHandler(new PipelineRunner()), new SitecoreFactoryWrapper(), new SiteContextSwitcherFactory())
        {
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="p_UrlUtilities">Utility class to get a maximum resolved url.</param>
        /// <param name="p_AldevelIndexFetcher">Class to get the Aldevel index.</param>
        /// <param name="p_DatabaseFactory">Factory to retrieve Sitecore items based on Aldevel URIs.</param>
        /// <param name="p_ItemUriFactory">Factory to parse and format Aldevel URIs.</param>
        /// <param name="p_PipelineRunnerHandler">The runner to execute the pipeline args.</param>
        /// <param name="p_SitecoreFactory">Factory to acquire Sitecore objects.</param>
        /// <param name="p_SiteContextSwitcherFactory">Factory to switch Site context (language/site/etc.)</param>
        internal ResolveResultClickableUriProcessor(IUrlUtilities p_UrlUtilities, IAldevelIndexFetcher p_AldevelIndexFetcher,
            IDatabaseFactory p_DatabaseFactory, IItemUriFactory p_ItemUriFactory, IPipelineRunnerHandler p_PipelineRunnerHandler,
            ISitecoreFactory p_SitecoreFactory, ISiteContextSwitcherFactory p_SiteContextSwitcherFactory)
        {
            s_Logger.TraceEntering("ResolveResultClickableUriProcessor");
            // Every dependency is checked before any field is assigned.
            Precondition.NotNull(p_UrlUtilities, "p_UrlUtilities");
            Precondition.NotNull(p_AldevelIndexFetcher, "p_AldevelIndexFetcher");
            Precondition.NotNull(p_DatabaseFactory, "p_DatabaseFactory");
            Precondition.NotNull(p_ItemUriFactory, "p_ItemUriFactory");
            Precondition.NotNull(p_PipelineRunnerHandler, "p_PipelineRunnerHandler");
            Precondition.NotNull(p_SitecoreFactory, "p_SitecoreFactory");
            Precondition.NotNull(p_SiteContextSwitcherFactory, "p_SiteContextSwitcherFactory");

            m_UrlUtilities = p_UrlUtilities;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            m_DatabaseFactory = p_DatabaseFactory;
            m_ItemUriFactory = p_ItemUriFactory;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_SitecoreFactory = p_SitecoreFactory;
            m_SiteContextSwitcherFactory = p_SiteContextSwitcherFactory;
            s_Logger.TraceExiting("ResolveResultClickableUriProcessor");
        }

        /// <summary>
        /// Processes the specified arguments.
        /// </summary>
        /// <param name="p_Args">The arguments.</param>
        public void Process(AldevelProcessParsedRestResponseArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            // When validation fails, no result is touched and the response keeps the ClickUri
            // values it arrived with.
            if (ValidatePipelineArguments(p_Args))
            {
                var currentIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Args.CurrentContextItem.ToIndexable());
                // The database name stays an empty string when the index is not an IProviderIndex.
                // Further down, an empty expected database means each URI keeps its own database.
                var providerIndex = currentIndex as IProviderIndex;
                var currentDatabaseName = "";
                if (providerIndex != null)
                {
                    currentDatabaseName = providerIndex.Database;
                }
                // A null or empty field name means no result can be mapped to an item, so the
                // whole loop is skipped.
                var aldevelDefaultUriFieldName = GetAldevelUriFieldName(currentIndex);

                if (!string.IsNullOrEmpty(aldevelDefaultUriFieldName))
                {
                    // With no provider index this is null, and the result-level source check then
                    // decides against that null name.
                    var currentSourceName = GetCurrentSourceName(providerIndex);
                    var searchResults = p_Args.ResponseContent.Results;

                    s_Logger.Debug(String.Format("Processing {0} results from Aldevel search for index '{1}' and source '{2}'.", searchResults.Count,
                        providerIndex?.Name, currentSourceName));

                    // Null entries in the result list are filtered out here; parent and child
                    // results get no such filter.
                    foreach (var result in from searchResult in searchResults where searchResult != null select searchResult)
                    {
                        s_Logger.Debug("Processing result '" + result.UniqueId + "'.");

                        // The result, its parent and its children all get the same source name,
                        // field name, site and database. A parent shared by several results is
                        // rewritten once for each of them.
                        UpdateResultAndAttachmentsClickUri(result, currentSourceName, aldevelDefaultUriFieldName, p_Args.CurrentSiteContext, currentDatabaseName);

                        if (result.ParentResult != null)
                        {
                            UpdateResultAndAttachmentsClickUri(result.ParentResult, currentSourceName, aldevelDefaultUriFieldName, p_Args.CurrentSiteContext, currentDatabaseName);
                        }

                        if (result.ChildResults != null)
                        {
                            // A child collection that is already an IList is used as is; any other
                            // enumerable is materialized once before the loop.
                            var childResults = result.ChildResults as IList<SearchResult> ?? result.ChildResults.ToList();
                            foreach (var child in childResults)
                            {
                                UpdateResultAndAttachmentsClickUri(child, currentSourceName, aldevelDefaultUriFieldName, p_Args.CurrentSiteContext, currentDatabaseName);
                            }
                        }
                    }
                }
                else
                {
                    s_Logger.Debug("Process aborted because URI field name could not be translated to Aldevel format.");
                }
            }
            s_Logger.TraceExiting("Process");
        }

        /// <summary>
        /// Only the result itself is gated on coming from the current index source. Its attachments
        /// are rewritten whatever their source, so a result from another source can still have its
        /// attachments' ClickUri changed.
        /// </summary>
        private void UpdateResultAndAttachmentsClickUri(SearchResult p_Result, string p_CurrentIndexSourceName, string p_UriFieldName, ISiteContext p_SiteContext, string p_ExpectedDatabaseName)
        {
            if (IsResultFromCurrentIndexSource(p_Result, p_CurrentIndexSourceName))
            {
                UpdateClickUri(p_Result, p_UriFieldName, p_SiteContext, p_ExpectedDatabaseName);
            }

            if (p_Result.Attachments != null && p_Result.Attachments.Any())
            {
                foreach (var attachment in p_Result.Attachments)
                {
                    UpdateClickUri(attachment, p_UriFieldName, p_SiteContext, p_ExpectedDatabaseName);
                }
            }
        }

        /// <summary>
        /// All conditions are checked rather than stopping at the first failure, so each missing
        /// piece is logged. ToIndexable is only called once CurrentContextItem is known to be
        /// non-null.
        /// </summary>
        private bool ValidatePipelineArguments(AldevelProcessParsedRestResponseArgs p_Args)
        {
            var isValid = true;
            if (p_Args.CurrentContextItem == null)
            {
                s_Logger.Debug("Process aborted because p_Args.CurrentContextItem is null.");
                isValid = false;
            }
            else if (p_Args.CurrentContextItem.ToIndexable() == null)
            {
                s_Logger.Debug("Process aborted because p_Args.CurrentContextItem.ToIndexable() is null.");
                isValid = false;
            }
            if (p_Args.CurrentSiteContext == null)
            {
                s_Logger.Debug("Process aborted because p_Args.CurrentSiteContext is null.");
                isValid = false;
            }
            if (p_Args.ResponseContent.Results == null)
            {
                s_Logger.Debug("Process aborted because p_Args.ResponseContent.Results is null.");
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// A null index gives a null source name instead of an exception.
        /// </summary>
        private string GetCurrentSourceName(IProviderIndex p_SearchIndex)
        {
            return p_SearchIndex?.IndexNamesBuilder.BuildSourceName();
        }

        /// <summary>
        /// Asks the index's translator for the stored form of "defaulturi". When the translator
        /// does not implement IFieldNameTranslator, the result is null and Process skips all
        /// results.
        /// </summary>
        private string GetAldevelUriFieldName(ISearchIndex p_SearchIndex)
        {
            string fieldName = null;
            // get the name of the field "uri" in the currentIndex.
            var translator = p_SearchIndex.FieldNameTranslator as IFieldNameTranslator;
            if (translator != null)
            {
                fieldName = translator.TranslateToAldevelFormat("defaulturi");
            }
            return fieldName;
        }

        /// <summary>
        /// This is false when Raw is missing, when there is no "source" key, or when its value is
        /// null. Otherwise the value's string form is compared without regard to case, so
        /// "MySource" matches "mysource".
        /// </summary>
        private bool IsResultFromCurrentIndexSource(SearchResult p_Result, string p_CurrentSourceName)
        {
            var isFromCurrentSource = false;
            if (p_Result.Raw != null)
            {
                object sourceName;
                p_Result.Raw.TryGetValue("source", out sourceName);
                if (sourceName != null)
                {
                    isFromCurrentSource = StringUtilities.EqualsIgnoreCase(p_CurrentSourceName, sourceName.ToString());
                }
            }
            return isFromCurrentSource;
        }

        /// <summary>
        /// Results whose raw URI does not lead to a loaded item keep their existing ClickUri.
        /// </summary>
        private void UpdateClickUri(SearchResult p_Result, string p_AldevelDefaultUriFieldName, ISiteContext p_CurrentSiteContext, string p_ExpectedDatabaseName)
        {
            var item = GetSearchResultItem(p_Result, p_AldevelDefaultUriFieldName, p_ExpectedDatabaseName);
            if (item != null)
            {
                var itemUrlOptions = m_UrlUtilities.GetDefaultUrlOptions();
                // The current site is the default. It is replaced only when the pipeline returned
                // a site whose name differs from the current site's.
                itemUrlOptions.Site = p_CurrentSiteContext;
                string resolvedSite;
                if (TryResolveItemSite(item, p_CurrentSiteContext.Name, out resolvedSite) && !IsSameSite(resolvedSite, p_CurrentSiteContext))
                {
                    itemUrlOptions.Site = m_SitecoreFactory.GetSite(resolvedSite);
                }
                // The item's own language wins over the default option's language, so a French
                // item links in French even when the default options carry another language.
                if (item.Language != null)
                {
                    itemUrlOptions.Language = item.Language;
                }
                s_Logger.Debug(String.Format("Resolved site '{0}' with targetHostName '{1}' and language '{2}' for item '{3}'.", itemUrlOptions.Site, itemUrlOptions.Site?.TargetHostName, itemUrlOptions.Language, item.Uri?.UrlString));

                // Media items go through the media URL builder; every other item gets a normal
                // item link. Both paths produce absolute URLs.
                p_Result.ClickUri = item.Paths.IsMediaItem ? GetMediaItemUrl(item, itemUrlOptions) : GetItemUrl(item, itemUrlOptions);
                s_Logger.Debug("Final ClickUri for item '" + item.Uri?.UrlString + "' will be '" + p_Result.ClickUri + "'.");
            }
        }

        /// <summary>
        /// The media URL is forced to include the server, using the chosen site's full target host
        /// name and virtual folder. It is built inside a site context switch scoped by the using
        /// block.
        /// </summary>
        private string GetMediaItemUrl(IItem p_Item, IUrlOptions p_ItemUrlOptions)
        {
            var mediaOptions = m_UrlUtilities.GetDefaultMediaUrlOptions();
            mediaOptions.MediaAlwaysIncludeServerUrl = true;
            mediaOptions.MediaLinkServerUrl = p_ItemUrlOptions.Site.FullTargetHostName;
            mediaOptions.VirtualFolder = p_ItemUrlOptions.Site.VirtualFolder;
            using (m_SiteContextSwitcherFactory.CreateSiteContextSwitcher(p_ItemUrlOptions.Site))
            {
                return m_UrlUtilities.GetMediaUrl(p_Item, mediaOptions);
            }
        }

        private string GetItemUrl(IItem p_Item, IUrlOptions p_ItemUrlOptions)
        {
            // This mutates the options object built in UpdateClickUri. The URL is generated while
            // the switcher for the chosen site is alive.
            p_ItemUrlOptions.AlwaysIncludeServerUrl = true;
            using (m_SiteContextSwitcherFactory.CreateSiteContextSwitcher(p_ItemUrlOptions.Site))
            {
                return m_UrlUtilities.GetItemUrl(p_Item, p_ItemUrlOptions);
            }
        }

        /// <summary>
        /// The URI is read from Raw under the translated field name, then parsed. If the expected
        /// database is set and differs from the one in the URI, a new URI is built with the same
        /// id, language and version but the expected database. For example, a URI naming "master"
        /// while the index reads "web" is rebuilt for "web" before the item is fetched.
        /// </summary>
        private IItem GetSearchResultItem(SearchResult p_Result, string p_AldevelDefaultUriFieldName, string p_ExpectedDatabaseName)
        {
            IItem item = null;

            if (p_Result != null && p_Result.Raw != null)
            {
                object resultUri;
                p_Result.Raw.TryGetValue(p_AldevelDefaultUriFieldName, out resultUri);
                if (resultUri != null)
                {
                    var itemUri = GetItemUri(resultUri.ToString());
                    if (itemUri != null && !string.IsNullOrEmpty(p_ExpectedDatabaseName) && p_ExpectedDatabaseName != itemUri.DatabaseName)
                    {
                        itemUri = m_ItemUriFactory.Create(itemUri.ItemId, itemUri.Language, itemUri.Version,
                            p_ExpectedDatabaseName);
                    }
                    if (itemUri != null)
                    {
                        item = m_DatabaseFactory.GetItem(itemUri);
                        // The item may still be null here when the database has no such item; the
                        // log then shows an empty id.
                        s_Logger.Debug(String.Format("Resolved item '{0}' from result '{1}'.", item?.ID, resultUri));
                    }
                }
                else
                {
                    // Newlines are stripped from the field name before it is written to the log.
                    s_Logger.Debug("Could not find '" + StringUtilities.RemoveNewLines(p_AldevelDefaultUriFieldName) + "' on item '" + p_Result.UniqueId + "'.");
                }
            }
            return item;
        }

        /// <summary>
        /// Strings the factory does not recognize as item URIs give null, which leaves that
        /// result's ClickUri unchanged.
        /// </summary>
        private IItemUri GetItemUri(string p_ItemUri)
        {
            IItemUri itemUri = null;
            if (m_ItemUriFactory.IsItemUri(p_ItemUri))
            {
                itemUri = m_ItemUriFactory.Parse(p_ItemUri);
            }
            return itemUri;
        }

        #region Item Site Resolver Pipeline
        /// <summary>
        /// Runs the "aldevelResolveItemSite" pipeline for the item. It returns true only when the
        /// pipeline left the args valid with a non-empty site name. Otherwise the out value is an
        /// empty string and the caller keeps the current site.
        /// </summary>
        private bool TryResolveItemSite(IItem p_Item, string p_ContextSiteName, out string p_SiteName)
        {
            s_Logger.TraceEntering("TryResolveItemSite");
            s_Logger.Debug("Trying to resolve item site for item '" + p_Item.Uri?.UrlString + "' using 'aldevelResolveItemSite' pipeline. Context SiteName: '" + p_ContextSiteName + "'.");
            var foundSite = false;
            p_SiteName = "";

            var args = new AldevelResolveItemSiteArgs(p_Item);
            m_PipelineRunnerHandler.RunPipeline(args);
            if (args.IsValid && !string.IsNullOrEmpty(args.ResolvedSiteName))
            {
                p_SiteName = args.ResolvedSiteName;
                foundSite = true;
                s_Logger.Debug("Site '" + args.ResolvedSiteName + "' was returned by the 'aldevelResolveItemSite' pipeline for item '" + p_Item.Uri?.UrlString + "'.");
            }
            else
            {
                s_Logger.Debug("The site could not be resolved for item '" + p_Item.Uri?.UrlString + "' with the 'aldevelResolveItemSite' pipeline. Falling back to site '" + p_ContextSiteName + "'.");
            }
            return foundSite;
        }
        /// <summary>
        /// This is false for an empty resolved name or a null current site. Names are compared
        /// without regard to case, so "Website" and "website" count as the same site and no
        /// replacement site is fetched.
        /// </summary>
        private bool IsSameSite(string p_ResolvedSite, ISiteContext p_CurrentSite)
        {
            return
                !string.IsNullOrEmpty(p_ResolvedSite) &&
                p_CurrentSite != null &&
                StringUtilities.EqualsIgnoreCase(p_ResolvedSite, p_CurrentSite.Name);
        }
        #endregion
    }
}
