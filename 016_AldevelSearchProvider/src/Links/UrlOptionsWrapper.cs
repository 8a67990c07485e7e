using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Links;
using Aldevel.Framework.Sites;
using Sitecore.Globalization;
using Sitecore.Links;
using Sitecore.Links.UrlBuilders;

namespace Aldevel.SearchProvider.Links
{
	public class UrlOptionsWrapper : IUrlOptions
	{
		#region Properties (implement IUrlOptions)

		/// <summary>
		/// Set the AlwaysIncludeServerUrl. In the implementation, by passing the m_Options
		/// </summary>
		public bool AlwaysIncludeServerUrl
		{
			// A null builder value is reported as false; reading and writing back stores an
			// explicit false.
			get { return m_Options.AlwaysIncludeServerUrl ?? false; }
			set { m_Options.AlwaysIncludeServerUrl = value; }
		}

		/// <summary>
		/// Set the Language. In the implementation, by passing the m_Options
		/// </summary>
		public Language Language
		{
			get { return m_Options.Language; }
			set { m_Options.Language = value; }
		}

		/// <summary>
		/// Set the ShortenUrls. In the implementation, by passing the m_Options
		/// </summary>
		public bool ShortenUrls
		{
			// ShortenUrls follows the same rule: unset reads as false.
			get { return m_Options.ShortenUrls ?? false; }
			set { m_Options.ShortenUrls = value; }
		}

		/// <summary>
		/// Get or set site context. In the implementation get or set the site of the m_Options.
		/// </summary>
		public ISiteContext Site
		{
			// A new SiteContextWrapper is created on every read, so two reads never return the
			// same instance.
			get { return m_Options.Site == null ? null : new SiteContextWrapper( m_Options.Site ); }
			// Assigning null clears the site on the underlying options instead of throwing.
			set { m_Options.Site = value == null ? null : value.SiteContext; }
		}

		/// <summary>
		/// Return UrlOptions
		/// </summary>
		public UrlOptions UrlOptions
		{
			// The explicit cast depends on a conversion from ItemUrlBuilderOptions to UrlOptions.
			get { return ( UrlOptions )m_Options; }
		}

		#endregion

		#region Variables

		/// <summary> Url builder options </summary>
		private readonly ItemUrlBuilderOptions m_Options;

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="p_Options">Options</param>
		public UrlOptionsWrapper( ItemUrlBuilderOptions p_Options )
		{
			Precondition.NotNull( p_Options , () => () => p_Options );
			m_Options = p_Options ;
		}

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>object</returns>
		public object Clone()
		{
			// Clone returns object, so the result is cast back before being wrapped; the copy
			// shares no option state with this wrapper.
			return new UrlOptionsWrapper( ( ItemUrlBuilderOptions )m_Options.Clone() );
		}

		/// <summary>
		/// Return the url of an item.
		/// </summary>
		/// <param name="p_Item">Item.</param>
		/// <returns>Item URL.</returns>
		public string GetItemUrl( IItem p_Item )
		{
			Precondition.NotNull( p_Item , () => () => p_Item );
			return LinkManager.GetItemUrl( p_Item.SitecoreItem , m_Options );
		}

		#endregion
	}
}
