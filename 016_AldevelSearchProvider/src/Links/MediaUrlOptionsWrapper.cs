/*
 * Adapts Sitecore's MediaUrlBuilderOptions to IMediaUrlOptions. Each property reads or writes
 * straight through to the one wrapped options object, so changes made through the wrapper are seen
 * by anything else holding that object. GetMediaUrl hands the item and these options to
 * MediaManager.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Extensions;
using Aldevel.Framework.Items;
using Aldevel.Framework.Links;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Links.UrlBuilders;
using Sitecore.Resources.Media;

namespace Aldevel.SearchProvider.Links
{
	public class MediaUrlOptionsWrapper : IMediaUrlOptions
	{
		private readonly MediaUrlBuilderOptions m_Options;

		public Language Language
		{
			get { return m_Options.Language; }
			set { m_Options.Language = value; }
		}

		public bool MediaAlwaysIncludeServerUrl
		{
			// AlwaysIncludeServerUrl is nullable on the options, so an unset value reads as false
			// here, while the setter always stores a concrete value.
			get { return m_Options.AlwaysIncludeServerUrl ?? false; }
			set { m_Options.AlwaysIncludeServerUrl = value; }
		}

		public string MediaLinkServerUrl
		{
			get { return m_Options.MediaLinkServerUrl; }
			set { m_Options.MediaLinkServerUrl = value; }
		}

		public MediaUrlOptions MediaUrlOptions
		{
			get { return null; }
		}

		public string VirtualFolder
		{
			get { return m_Options.VirtualFolder; }
			set { m_Options.VirtualFolder = value; }
		}

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="p_Options">Options</param>
		public MediaUrlOptionsWrapper( MediaUrlBuilderOptions p_Options )
		{
			Precondition.NotNull( p_Options , () => () => p_Options );
			m_Options = p_Options;
		}

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>object</returns>
		public object Clone()
		{
			// The clone wraps the result of cloning the options, not the same options object.
			return new MediaUrlOptionsWrapper( m_Options.Clone() );
		}

		/// <summary>
		/// Return the url of an item.
		/// </summary>
		/// <param name="p_Item">Item.</param>
		/// <returns>Item URL.</returns>
		public string GetMediaUrl( IItem p_Item )
		{
			Precondition.NotNull( p_Item , () => () => p_Item );
			// The wrapped Sitecore item is converted to MediaItem before MediaManager builds the
			// URL with the shared options.
			return MediaManager.GetMediaUrl( ( MediaItem )p_Item.SitecoreItem , m_Options );
		}
	}
}
