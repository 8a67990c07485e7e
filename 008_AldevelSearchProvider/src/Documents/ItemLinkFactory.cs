/*
 * Builds the absolute clickable URL stored for an indexed item. GetClickableUri first picks the
 * item's site through the 'aldevelResolveItemSite' pipeline, falling back to the configured site
 * name. It then asks the URL utilities for a media URL or an item URL while that site is the
 * current context. GetFinalClickableUrl tidies that URL and parses it as a Uri. A null indexable
 * or item gives null, and a URL that cannot be parsed is logged and rethrown as
 * UriFormatException.
 */
using System;

using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Links;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Pipelines;

namespace Aldevel.SearchProvider.Documents
{
    /// <summary>
    ///     Default implementation of <see cref="IItemLinkFactory" />.
    /// </summary>
    public class ItemLinkFactory : IItemLinkFactory
    {
        /// <summary>
        /// Beginning of a URL returned without any scheme; an HTTP scheme is prepended to such URLs.
        /// </summary>
        /// <remarks>
        /// Sitecore may return some URLs without any scheme when rendering a link.
        /// </remarks>
        private const string HOST_NAME_URL_BEGINNING = "://";

        /// <summary>
        /// Supplies the fallback SiteName, the optional ServerUrl override and the ShortenUrls flag
        /// used when building item URLs.
        /// </summary>
        private readonly AldevelIndexConfiguration m_Configuration;
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly ISiteContextFactory m_SiteContextFactory;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ISiteContextSwitcherFactory m_SiteContextSwitcherFactory;
        private readonly ILogger m_logger;

        /// <inheritdoc />
        public ItemLinkFactory(
            AldevelIndexConfiguration p_Configuration,
            IUrlUtilities p_UrlUtilities,
            ISiteContextFactory p_SiteContextFactory,
            IPipelineRunnerHandler p_PipelineRunnerHandler
            )
            : this(p_Configuration, p_UrlUtilities, p_SiteContextFactory, p_PipelineRunnerHandler, new SiteContextSwitcherFactory(),
                   AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)) { }

        /// <summary>
        /// Takes the site switcher factory and logger as arguments so they can be replaced; the
        /// public constructor passes a new SiteContextSwitcherFactory and a logger for this type.
        /// </summary>
        internal ItemLinkFactory(
            AldevelIndexConfiguration p_Configuration,
            IUrlUtilities p_UrlUtilities,
            ISiteContextFactory p_SiteContextFactory,
            IPipelineRunnerHandler p_PipelineRunnerHandler,
            ISiteContextSwitcherFactory p_SiteContextSwitcherFactory,
            ILogger p_Logger
            )
        {
            Precondition.NotNull(p_Configuration, "p_Configuration");
            Precondition.NotNull(p_UrlUtilities, "p_UrlUtilities");
            Precondition.NotNull(p_SiteContextFactory, "p_SiteContextFactory");
            Precondition.NotNull(p_PipelineRunnerHandler, "p_PipelineRunnerHandler");
            Precondition.NotNull(p_SiteContextSwitcherFactory, "p_SiteContextSwitcherFactory");
            Precondition.NotNull(p_Logger, "p_Logger");

            m_Configuration = p_Configuration;
            m_UrlUtilities = p_UrlUtilities;
            m_SiteContextFactory = p_SiteContextFactory;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_SiteContextSwitcherFactory = p_SiteContextSwitcherFactory;
            m_logger = p_Logger;
        }

        /// <inheritdoc />
        /// <exception cref="UriFormatException">If we could not create a valid URI with the specified <see cref="IIndexableWrapper" />.</exception>
        public string GetClickableUri(IIndexableWrapper p_Indexable)
        {
            m_logger.TraceEntering("GetClickableUri");

            // Missing input is logged and answered with null rather than an exception; only URI
            // parsing failures leave this method as exceptions.
            if (p_Indexable == null)
            {
                m_logger.Error("p_Indexable is null");
                return null;
            }

            var item = p_Indexable.Item;

            if (item == null)
            {
                m_logger.Error("The item is null, we will return a null clickable.");
                return null;
            }

            // The debug message allows for a null site, because the site context factory may
            // return nothing for the resolved name.
            var site = ResolveItemSite(item, m_Configuration.SiteName);
            m_logger.Debug(string.Format("The site '{0}' was resolved from the item '{1}'.", site != null ? site.Name : null, item.ID));

            Uri uri;

            try
            {
                // Media items and ordinary items use different option sets, but both ask for the
                // server URL to be included, so the result is normally absolute before
                // normalisation.
                string url = item.Paths.IsMediaItem ? GetMediaItemUrl(item, site) : GetItemUrl(item, site);
                uri = GetFinalClickableUrl(url, item);
            }
            catch (UriFormatException uriFormatException)
            {
                m_logger.Error("The following error occurred when trying to resolve the URL for " + GetItemLogDescription(item) + " : " + uriFormatException.Message + ".", uriFormatException);
                // A bare throw keeps the original stack trace after the failing item has been
                // logged.
                throw;
            }

            m_logger.Debug(string.Format("The final clickableUri for {0} will be '{1}'.", GetItemLogDescription(item), uri));

            m_logger.TraceExiting("GetClickableUri");

            return uri.ToString();
        }

        private Uri GetFinalClickableUrl(string p_Url, IItem p_Item)
        {
            string itemDescriptionToLog = GetItemLogDescription(p_Item);

            m_logger.Debug("The URL returned by Sitecore for " + itemDescriptionToLog + " is '" + p_Url + "'.");

            if (!string.IsNullOrEmpty(m_Configuration.ServerUrl))
            {
                p_Url = UseConfiguredServerUrl(p_Url);
                m_logger.Debug("The ServerUrl '" + m_Configuration.ServerUrl + "' was taken into account to compute the new URL '" + p_Url + "' for " + itemDescriptionToLog + ".");
            }

            if (p_Url.StartsWith(HOST_NAME_URL_BEGINNING))
            {
                m_logger.Debug("LinkManager has returned an URL without any scheme for " + itemDescriptionToLog + ". We will suppose a HTTP scheme.");
                p_Url = Uri.UriSchemeHttp + p_Url;
            }

            // With no configured ServerUrl, the server URL of the URL utilities is the fallback
            // used for prefixing relative URLs.
            string serverUrl = string.IsNullOrEmpty(m_Configuration.ServerUrl) ? m_UrlUtilities.GetServerUrl() : m_Configuration.ServerUrl;

            if (!m_UrlUtilities.IsAbsoluteUrl(p_Url) && !string.IsNullOrEmpty(serverUrl))
            {
                p_Url = serverUrl.TrimEnd('/') + '/' + p_Url.TrimStart('/');
                m_logger.Debug("The serverUrl '" + serverUrl + "' will be used to compute the clickable URI for " + itemDescriptionToLog + ".");
            }

            // If the URL is still relative here, for example because no server URL was available,
            // the Uri constructor throws the UriFormatException that GetClickableUri logs and
            // rethrows.
            return new Uri(p_Url);
        }

        /// <summary>
        /// Replaces <see cref="IUrlUtilities.GetWebUtilServerUrl" /> by <see cref="AldevelIndexConfiguration.ServerUrl" />
        /// within the given <paramref name="p_Url" /> using
        /// <see cref="StringUtilities.EnsureEndsWithSlash" /> to compare both strings as if they were in the same format.
        /// Returns <paramref name="p_Url" /> unmodified if it does not contain any occurrence of <see cref="IUrlUtilities.GetWebUtilServerUrl" />.
        /// </summary>
        /// <param name="p_Url">The URL to rectify.</param>
        /// <returns>The rectified URL</returns>
        internal string UseConfiguredServerUrl(string p_Url)
        {
            var webUtilServerUrl = m_UrlUtilities.GetWebUtilServerUrl();
            var configuredServerUrl = m_Configuration.ServerUrl;

            // Outside a request (a rebuild) the host has no server URL to replace.
            if (string.IsNullOrEmpty(webUtilServerUrl))
            {
                return p_Url;
            }

            // The Contains check only chooses which debug message to write; the replacement below
            // runs either way.
            if (m_logger.IsDebugEnabled)
            {
                if (!p_Url.Contains(webUtilServerUrl))
                {
                    m_logger.Debug("The URL '" + p_Url + "' does not contain the URL '" + webUtilServerUrl + "' returned by Sitecore. " +
                        "The configured ServerUrl '" + configuredServerUrl + "' will be ignored.");
                }
                else
                {
                    m_logger.Debug("The URL '" + webUtilServerUrl + "' returned by Sitecore will be replaced by the " +
                        "configured ServerUrl '" + configuredServerUrl + "' in URL '" + p_Url + "'.");
                }
            }

            return p_Url.Replace(StringUtilities.EnsureEndsWithSlash(webUtilServerUrl), StringUtilities.EnsureEndsWithSlash(configuredServerUrl));
        }

        /// <summary>
        /// Used only to build log text, for example "the media item '{id}'".
        /// </summary>
        private static string GetItemLogDescription(IItem p_Item)
        {
            return string.Format("the {0}item '{1}'", p_Item.Paths.IsMediaItem ? "media " : "", p_Item.ID);
        }

        /// <summary>
        /// The options take the resolved site, the item's language and the configured ShortenUrls.
        /// AlwaysIncludeServerUrl asks for a URL that includes the host.
        /// </summary>
        private string GetItemUrl(IItem p_Item, ISiteContext p_SiteContext)
        {
            IUrlOptions urlOptions = m_UrlUtilities.GetDefaultUrlOptions();
            urlOptions.AlwaysIncludeServerUrl = true;
            urlOptions.Site = p_SiteContext;
            urlOptions.Language = p_Item.Language;
            urlOptions.ShortenUrls = m_Configuration.ShortenUrls;

            // The site context is switched only while the URL is generated; the using block
            // disposes the switcher when the call returns or throws.
            using (m_SiteContextSwitcherFactory.CreateSiteContextSwitcher(p_SiteContext))
            {
                return m_UrlUtilities.GetItemUrl(p_Item, urlOptions);
            }
        }

        private string GetMediaItemUrl(IItem p_Item, ISiteContext p_SiteContext)
        {
            IMediaUrlOptions mediaUrlOptions = m_UrlUtilities.GetDefaultMediaUrlOptions();
            mediaUrlOptions.Language = p_Item.Language;
            mediaUrlOptions.MediaAlwaysIncludeServerUrl = true;
            // The media server URL and virtual folder come from the resolved site, so media links
            // point at that site's host rather than the current request's host.
            mediaUrlOptions.MediaLinkServerUrl = p_SiteContext.FullTargetHostName;
            mediaUrlOptions.VirtualFolder = p_SiteContext.VirtualFolder;

            using (m_SiteContextSwitcherFactory.CreateSiteContextSwitcher(p_SiteContext))
            {
                return m_UrlUtilities.GetMediaUrl(p_Item, mediaUrlOptions);
            }
        }

        /// <summary>
        /// Lets pipeline processors choose the site for an item; when none sets a name, the
        /// configured default is used.
        /// </summary>
        private ISiteContext ResolveItemSite(IItem p_Item, string p_DefaultSiteName)
        {
            m_logger.TraceEntering("ResolveItemSite");
            m_logger.Debug("Trying to resolve item site for item '" + p_Item.Uri?.UrlString + "' using 'aldevelResolveItemSite' pipeline. Default SiteName: '" + p_DefaultSiteName + "'.");

            var pipelineArgs = new AldevelResolveItemSiteArgs(p_Item);
            // Processors report their choice by setting ResolvedSiteName on the shared args
            // object, which is read once the pipeline has finished.
            m_PipelineRunnerHandler.RunPipeline(pipelineArgs);

            var resolvedSiteName = pipelineArgs.ResolvedSiteName;
            // Both null and empty names count as unresolved and fall back to the default site
            // name.
            if (string.IsNullOrEmpty(resolvedSiteName))
            {
                m_logger.Debug("The site could not be resolved for item '" + p_Item.Uri?.UrlString + "' with the 'aldevelResolveItemSite' pipeline. Falling back to site '" + p_DefaultSiteName + "'.");
                resolvedSiteName = p_DefaultSiteName;
            }

            var siteContext = m_SiteContextFactory.GetSiteContext(resolvedSiteName);
            m_logger.TraceExiting("ResolveItemSite");

            return siteContext;
        }
    }
}
