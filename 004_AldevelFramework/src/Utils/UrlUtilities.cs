using System;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Links;
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Links;
using Sitecore.Resources.Media;
using Sitecore.Sites;
using Sitecore.Web;
using Settings = Sitecore.Configuration.Settings;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    /// Builds item, media and server URLs, with replaceable pieces for tests and overrides.
    /// </summary>
    public class UrlUtilities : IUrlUtilities
    {
        #region Constructors

        public UrlUtilities()
            : this(new AldevelSettings(new SettingsWrapper()), new AldevelIndexConfigurationFactory(new Databases.SitecoreFactoryWrapper()))
        {
        }

        /// <summary>
        /// Initializes a new instance of the UrlUtilities class.
        /// </summary>

        internal UrlUtilities(IAldevelSettings p_AldevelSettings, IAldevelIndexConfigurationFactory p_AldevelIndexConfigurationFactory)
        {
            p_AldevelSettings.NotNull(() => p_AldevelSettings);
            p_AldevelIndexConfigurationFactory.NotNull(() => p_AldevelIndexConfigurationFactory);
            // The instance name is read once at construction, so later changes to that setting are
            // not seen by this object.
            m_InstanceName = Settings.InstanceName;
            m_AldevelSettings = p_AldevelSettings;
            m_AldevelIndexConfigurationFactory = p_AldevelIndexConfigurationFactory;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// See public virtual UrlOptions GetDefaultUrlOptions();
        /// </summary>
        /// <returns></returns>
        public virtual IUrlOptions GetDefaultUrlOptions()
        {
            var urlOptions = LinkManager.GetDefaultUrlOptions();
            if (urlOptions == null)
                return null;
            return new UrlOptionsWrapper(urlOptions);
        }

        /// <summary>
        /// See public virtual Media.MediaUrlOptions GetDefaultMediaUrlOptions();
        /// </summary>
        /// <returns></returns>
        public virtual IMediaUrlOptions GetDefaultMediaUrlOptions()
        {
            // Always a fresh wrapper around empty options, not the site defaults.
            return new MediaUrlOptionsWrapper(MediaUrlOptions.Empty);
        }

        /// <summary>
        /// Gets the name of the instance.
        /// </summary>
        /// <returns></returns>
        public string GetInstanceName()
        {
            return m_InstanceName;
        }

        /// <summary>
        /// See <see cref="LinkManager.GetItemUrl(Sitecore.Data.Items.Item, UrlOptions)" />
        /// </summary>
        /// <param name="p_Item"></param>
        /// <param name="p_UrlOptions"></param>
        /// <returns></returns>
        public virtual string GetItemUrl(IItem p_Item, IUrlOptions p_UrlOptions)
        {
            p_Item.NotNull(() => p_Item);
            p_UrlOptions.NotNull(() => p_UrlOptions);

            return p_UrlOptions.GetItemUrl(p_Item);
        }

        /// <summary>
        /// See <see cref="MediaManager.GetMediaUrl(Sitecore.Data.Items.MediaItem)" />
        /// </summary>
        /// <param name="p_Item"></param>
        /// <returns></returns>
        public string GetMediaUrl(IItem p_Item)
        {
            p_Item.NotNull(() => p_Item);
            // The cast assumes the item is a media item.
            return MediaManager.GetMediaUrl((MediaItem)p_Item.SitecoreItem);
        }

        /// <summary>
        /// See <see cref="MediaManager.GetMediaUrl(Sitecore.Data.Items.MediaItem, MediaUrlOptions)" />
        /// </summary>
        /// <param name="p_Item"></param>
        /// <param name="p_MediaUrlOptions"></param>
        /// <returns></returns>
        public virtual string GetMediaUrl(IItem p_Item, IMediaUrlOptions p_MediaUrlOptions)
        {
            p_Item.NotNull(() => p_Item);
            p_MediaUrlOptions.NotNull(() => p_MediaUrlOptions);

            return p_MediaUrlOptions.GetMediaUrl(p_Item);
        }

        /// <summary>
        /// Gets the url of an image with define height and width.
        /// </summary>
        /// <param name="p_Item">The media item.</param>
        /// <param name="p_Width">The width.</param>
        /// <param name="p_Height">The height.</param>
        /// <returns></returns>
        public virtual string GetMediaUrl(IItem p_Item, int p_Width, int p_Height)
        {
            p_Item.NotNull(() => p_Item);

            // Get the media item url from parameters.
            // width and height are optional.
            if (p_Width <= 0 || p_Height <= 0)
                return GetMediaUrl(p_Item);

            return EnsureSafeMediaUrl(MediaManager.GetMediaUrl((MediaItem)p_Item.SitecoreItem, new MediaUrlOptions(p_Width, p_Height, false)));
        }

        /// <summary>
        /// Returns the server url.
        /// </summary>
        /// <returns>Server Url.</returns>
        public string GetServerUrl()
        {
            // The configured server URL wins only when the setting allows it and the value is
            // non-empty; otherwise the URL comes from the current request.
            if (m_AldevelSettings.UseServerUrlFromConfiguration
                && !String.IsNullOrEmpty(GetAldevelIndexConfiguration().ServerUrl))
            {
                return GetAldevelIndexConfiguration().ServerUrl;
            }

            return WebUtil.GetServerUrl();
        }

        public string GetWebUtilServerUrl()
        {
            return WebUtil.GetServerUrl();
        }

        public string SafeGetServerUrl(string p_DefaultUrl)
        {
            string serverUrl = GetServerUrl();

            // The default replaces only null or empty results, and may itself be null.
            if (String.IsNullOrEmpty(serverUrl))
                serverUrl = p_DefaultUrl;

            return serverUrl;
        }

        /// <summary>
        /// Gets the site by name.
        /// </summary>
        /// <param name="p_SiteName">Name of the site.</param>
        /// <returns>The SiteContext associated to the name</returns>
        /// <exception cref="System.ArgumentNullException">p_SiteName</exception>
        /// <exception cref="System.ArgumentException">Argument is empty string - p_SiteName</exception>
        public SiteContext GetSite(string p_SiteName)
        {
            p_SiteName.NotEmpty(() => p_SiteName);

            return Factory.GetSite(p_SiteName);
        }

        /// <summary>
        /// Determines whether the specified string represents an absolute url.
        /// </summary>
        /// <param name="p_Url">The URL.</param>
        /// <returns>
        /// 	<c>true</c> if the specified p_Url is absolute; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">p_Url</exception>
        /// <exception cref="System.ArgumentException">Argument is empty string - p_Url</exception>
        public bool IsAbsoluteUrl(string p_Url)
        {
            p_Url.NotEmpty(()=> p_Url);

            Uri uri;
            // Relative paths like "/a/b" are rejected (Mono parses them as file:// URIs); the parsed Uri is discarded.
            return p_Url[0] != '/' && Uri.TryCreate(p_Url, UriKind.Absolute, out uri);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Override point to rewrite sized media URLs; the base returns the value unchanged.
        /// </summary>
        protected virtual string EnsureSafeMediaUrl(string p_MediaUrl)
        {
            return p_MediaUrl;
        }

        #endregion

        #region Private Methods

        private AldevelIndexConfiguration GetAldevelIndexConfiguration()
        {
            // Loaded lazily once and then cached for this instance; the caching is not
            // synchronised, so two threads may both load it.
            return m_AldevelIndexConfiguration ??
                   (m_AldevelIndexConfiguration = m_AldevelIndexConfigurationFactory.GetDefaultConfiguration());
        }

        #endregion

        #region Fields

        private readonly string m_InstanceName;
        private readonly IAldevelSettings m_AldevelSettings;
        private readonly IAldevelIndexConfigurationFactory m_AldevelIndexConfigurationFactory;
        private AldevelIndexConfiguration m_AldevelIndexConfiguration;

        #endregion
    }
}
