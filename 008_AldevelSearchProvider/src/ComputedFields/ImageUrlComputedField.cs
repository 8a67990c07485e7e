namespace Aldevel.SearchProvider.ComputedFields
{
	using System.Reflection;
	using System.Xml;

	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Links;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.Pipelines;
	using Aldevel.Framework.Sites;
	using Aldevel.Framework.Utils;
	using Aldevel.SearchProvider.Pipelines;
	using Aldevel.SearchProvider.Utils;
	using Sitecore.ContentSearch;
	using Sitecore.Data.Fields;

	/// <summary>
	/// Class to be used as a computed field as part of an index.  The class calculates a value for a field based
	/// on the specified image field's URL.
	/// </summary>
	public class ImageUrlComputedField : ConfigurableComputedField
	{
		private const string ALWAYS_INCLUDE_SERVER_URL_ATTRIBUTE_NAME = "alwaysIncludeServerUrl";

		private readonly IUrlUtilities m_UrlUtilities;
		private readonly PipelineRunnerHandler m_PipelineRunnerHandler;
		private readonly ISiteContextSwitcherFactory m_SiteContextSwitcherFactory;

		/// <summary>
		/// Determines if the generated media URl should always include the server URL.
		/// </summary>
		public bool AlwaysIncludeServerUrl { get; set; } = true;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageUrlComputedField"/> class.
		/// </summary>
		/// <param name="p_Configuration">The configuration.</param>
		public ImageUrlComputedField(XmlNode p_Configuration)
			: this(p_Configuration, new PipelineRunnerHandler(new PipelineRunner()), new SiteContextSwitcherFactory(), UrlUtilitiesProvider.GetInstance(), new SitecoreFactoryWrapper())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageUrlComputedField"/> class.
		/// </summary>
		/// <param name="p_Configuration">The configuration.</param>
		/// <param name="p_PipelineRunnerHandler">Handle running internal pipelines.</param>
		/// <param name="p_SiteContextSwitcherFactory">Object to instantiate <see cref="ISiteContextSwitcher"/>.</param>
		/// <param name="p_UrlUtilities">The URL utilities.</param>
		/// <param name="p_SitecoreFactory">The Sitecore Factory.</param>
		internal ImageUrlComputedField(XmlNode p_Configuration,
			PipelineRunnerHandler p_PipelineRunnerHandler,
			ISiteContextSwitcherFactory p_SiteContextSwitcherFactory,
			IUrlUtilities p_UrlUtilities,
			ISitecoreFactory p_SitecoreFactory)
			: base(p_Configuration, p_SitecoreFactory)
		{
			Precondition.NotNull(p_PipelineRunnerHandler, "p_PipelineRunnerHandler");
			Precondition.NotNull(p_SiteContextSwitcherFactory, "p_SiteContextSwitcherFactory");
			Precondition.NotNull(p_UrlUtilities, "p_UrlUtilities");
			m_PipelineRunnerHandler = p_PipelineRunnerHandler;
			m_SiteContextSwitcherFactory = p_SiteContextSwitcherFactory;
			m_UrlUtilities = p_UrlUtilities;
		}

		/// <summary>
		/// Used by Lucene when the field is added to the index.
		/// </summary>
		/// <returns>
		/// The value to store in the Lucene field.
		/// </returns>
		public override object ComputeFieldValue(IIndexable p_Indexable)
		{
			s_Logger.TraceEntering("ComputeFieldValue");
			Precondition.NotNull(p_Indexable, () => p_Indexable);
			var item = new ItemWrapper(new IndexableWrapper(p_Indexable));
			s_Logger.Debug(item.Uri.DataUri);

			s_Logger.TraceExiting("ComputeFieldValue");

			return this.ComputeFieldValue(item);
		}

		/// <summary>
		/// Allows to compute the field value from the image media item.
		/// </summary>
		/// <returns>
		/// The value to store in the Lucene field.
		/// </returns>
		public object ComputeFieldValue(IItem p_Item)
		{
			s_Logger.TraceEntering("ComputeFieldValue");
			Precondition.NotNull(p_Item, () => p_Item);

			string value = null;

			string sourceField = this.GetAttributeValue("sourceField");
			if (!string.IsNullOrEmpty(sourceField))
			{
				var field = p_Item.GetField(sourceField) as SitecoreItemDataField;
				if (field != null)
				{
					var imageField = new ImageField(field.Field);
					if (imageField.MediaItem != null)
					{
						value = this.GetImageUrl(p_Item, new ItemWrapper(imageField.MediaItem));
					}
				}
			}

			s_Logger.Debug($"ImageUrl value: '{value}' for item '{p_Item.Uri?.UrlString}'.");
			s_Logger.TraceExiting("ComputeFieldValue");

			return value;
		}

		/// <summary>
		/// Gets the media URL depending if the media item is hosted on a specific switched site.
		/// </summary>
		/// <param name="p_Item">The item which inspires the site.</param>
		/// <param name="p_MediaItem">The media item to get the URL from.</param>
		/// <returns>the media URL.</returns>
		internal string GetImageUrl(IItem p_Item, IItem p_MediaItem)
		{
			string url;

			ISiteContext site;
			if (this.TryGetSiteContext(p_Item, out site))
			{
				// The site context is switched only for the duration of URL generation and is
				// restored on dispose, so URL options must be built inside this block.
				using (m_SiteContextSwitcherFactory.CreateSiteContextSwitcher(site))
				{
					IMediaUrlOptions options = m_UrlUtilities.GetDefaultMediaUrlOptions();
					// An attribute on the configuration node takes precedence over the
					// AlwaysIncludeServerUrl property, which defaults to true; an unparsable
					// attribute such as "yes" falls back to the property.
					options.MediaAlwaysIncludeServerUrl = this.GetAlwaysIncludeServerUrlValue();
					// The host name and virtual folder of the resolved site are used instead of
					// those of the indexing context, so each URL points at the item's own site.
					options.MediaLinkServerUrl = site.FullTargetHostName;
					options.VirtualFolder = site.VirtualFolder;
					// When the item has no language, the default language from the media URL
					// options is kept.
					if (p_Item.Language != null)
					{
						options.Language = p_Item.Language;
					}

					s_Logger.Debug(
						$"Resolved site '{site.Name}' and language '{options.Language}' for item '{p_Item.Uri?.UrlString}'.");
					url = m_UrlUtilities.GetMediaUrl(p_MediaItem, options);
				}
			}
			else
			{
				// With no resolvable site, default media options are used.
				url = m_UrlUtilities.GetMediaUrl(p_MediaItem);
			}

			// Removes the "/sitecore/shell" path wherever it appears, so URLs generated from a
			// shell context still point at the public media path.
			return url.Replace("/sitecore/shell", "");
		}

		internal bool TryGetSiteContext(IItem p_Item, out ISiteContext p_SiteContext)
		{
			p_SiteContext = null;
			string resolvedSiteName = this.ResolveItemSiteName(p_Item);
			if (string.IsNullOrEmpty(resolvedSiteName))
			{
				return false;
			}

			s_Logger.Debug($"ImageUrl resolved site name for item '{p_Item.Uri?.UrlString}': '{resolvedSiteName}'");
			
			// A site name that the factory does not know counts as unresolved, and the default URL
			// path is used.
			p_SiteContext = this.SitecoreFactory.GetSite(resolvedSiteName);
			return p_SiteContext != null;
		}

		private string ResolveItemSiteName(IItem p_Item)
		{
			AldevelResolveItemSiteArgs args = new AldevelResolveItemSiteArgs(p_Item);
			// The site name comes from a pipeline that fills in ResolvedSiteName on the args; an
			// empty or null result means no site.
			m_PipelineRunnerHandler.RunPipeline(args);
			string resolvedSiteName = args.ResolvedSiteName;

			if (string.IsNullOrEmpty(resolvedSiteName))
			{
				s_Logger.Debug($"The site could not be resolved for item '{p_Item.Uri.UrlString}'.");
			}

			return resolvedSiteName;
		}

		private bool GetAlwaysIncludeServerUrlValue()
		{
			string compFieldAlwaysIncludeServerUrl = this.GetAttributeValue(ALWAYS_INCLUDE_SERVER_URL_ATTRIBUTE_NAME);
			bool alwaysIncludeServerUrl;
			if (!string.IsNullOrEmpty(compFieldAlwaysIncludeServerUrl) && bool.TryParse(compFieldAlwaysIncludeServerUrl, out alwaysIncludeServerUrl))
			{
				return alwaysIncludeServerUrl;
			}

			return this.AlwaysIncludeServerUrl;
		}
	}
}
