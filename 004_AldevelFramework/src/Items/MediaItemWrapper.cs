/*
 * Copies a Sitecore media item's descriptive data into properties and forwards stream and metadata
 * requests to it. A null media item is accepted: the properties keep their defaults and both
 * methods return null instead of throwing.
 */
using Sitecore.Data.Items;
using System.Collections.Generic;
using System.IO;

namespace Aldevel.Framework.Items
{
	public class MediaItemWrapper : IMediaItem
	{
		private readonly MediaItem m_MediaItem;

		public string Alt
		{
			get;
			private set;
		}

		public string Description
		{
			get;
			private set;
		}

		public string Extension
		{
			get;
			private set;
		}

		public bool FileBased
		{
			get;
			private set;
		}

		public string FilePath
		{
			get;
			private set;
		}

		public string MimeType
		{
			get;
			private set;
		}

		public long Size
		{
			get;
			private set;
		}

		public string Title
		{
			get;
			private set;
		}

		public MediaItemWrapper(MediaItem p_MediaItem)
		{
			// The item is kept, not only copied, because the stream and metadata are fetched on
			// demand rather than at construction.
			this.m_MediaItem = p_MediaItem;
			if (this.m_MediaItem != null)
			{
				this.Alt = this.m_MediaItem.Alt;
				this.Extension = this.m_MediaItem.Extension;
				this.FilePath = this.m_MediaItem.FilePath;
				this.FileBased = this.m_MediaItem.FileBased;
				this.MimeType = this.m_MediaItem.MimeType;
				this.Description = this.m_MediaItem.Description;
				this.Size = this.m_MediaItem.Size;
				this.Title = this.m_MediaItem.Title;
			}
		}

		/// <summary>
		/// Callers must handle a null stream when the wrapper was built without an item.
		/// </summary>
		public Stream GetMediaStream()
		{
			if (this.m_MediaItem != null)
			{
				return this.m_MediaItem.GetMediaStream();
			}
			return null;
		}

		public IDictionary<string, string> GetMetaData()
		{
			if (this.m_MediaItem != null)
			{
				return this.m_MediaItem.GetMetaData();
			}
			return null;
		}
	}
}
