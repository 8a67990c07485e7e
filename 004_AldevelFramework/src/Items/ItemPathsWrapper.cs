/*
 * Presents a Sitecore ItemPath through IItemPath, reading each path value only when it is first
 * asked for. Every property is backed by its own Lazy, which calls the matching ItemPath member on
 * first access and returns the cached result afterwards. A value that is never read is never
 * computed, and a value read once does not follow later changes in the source.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using System;

namespace Aldevel.Framework.Items
{
	public class ItemPathsWrapper : IItemPath
	{
		private readonly ItemPath m_ItemPath;

		/// <summary>
		/// Lazy with the default thread-safety mode, so concurrent first reads run the getter once
		/// and all callers see the same value.
		/// </summary>
		private readonly Lazy<string> m_ContentPath;

		private readonly Lazy<string> m_FullPath;

		private readonly Lazy<bool> m_IsContentItem;

		private readonly Lazy<bool> m_IsFullyQualified;

		private readonly Lazy<bool> m_IsMasterPart;

		private readonly Lazy<bool> m_IsMediaItem;

		private readonly Lazy<string> m_LongId;

		private readonly Lazy<string> m_MediaPath;

		private readonly Lazy<string> m_ParentPath;

		private readonly Lazy<string> m_Path;

		public string ContentPath
		{
			get
			{
				return this.m_ContentPath.Value;
			}
		}

		public string FullPath
		{
			get
			{
				return this.m_FullPath.Value;
			}
		}

		public bool IsContentItem
		{
			get
			{
				return this.m_IsContentItem.Value;
			}
		}

		public bool IsFullyQualified
		{
			get
			{
				return this.m_IsFullyQualified.Value;
			}
		}

		public bool IsMasterPart
		{
			get
			{
				return this.m_IsMasterPart.Value;
			}
		}

		public bool IsMediaItem
		{
			get
			{
				return this.m_IsMediaItem.Value;
			}
		}

		public string LongID
		{
			get
			{
				return this.m_LongId.Value;
			}
		}

		public string MediaPath
		{
			get
			{
				return this.m_MediaPath.Value;
			}
		}

		public string ParentPath
		{
			get
			{
				return this.m_ParentPath.Value;
			}
		}

		public string Path
		{
			get
			{
				return this.m_Path.Value;
			}
		}

		public ItemPathsWrapper(ItemPath p_Paths)
		{
			Precondition.NotNull(p_Paths, () => () => p_Paths);
			this.m_ItemPath = p_Paths;
			// The lambdas capture this and read m_ItemPath, which is assigned just above; nothing
			// is evaluated until a property is read.
			this.m_ContentPath = new Lazy<string>(() => this.m_ItemPath.ContentPath);
			this.m_FullPath = new Lazy<string>(() => this.m_ItemPath.FullPath);
			this.m_IsContentItem = new Lazy<bool>(() => this.m_ItemPath.IsContentItem);
			this.m_IsFullyQualified = new Lazy<bool>(() => this.m_ItemPath.IsFullyQualified);
			this.m_IsMasterPart = new Lazy<bool>(() => this.m_ItemPath.IsMasterPart);
			this.m_IsMediaItem = new Lazy<bool>(() => this.m_ItemPath.IsMediaItem);
			this.m_LongId = new Lazy<string>(() => this.m_ItemPath.LongID);
			this.m_MediaPath = new Lazy<string>(() => this.m_ItemPath.MediaPath);
			this.m_ParentPath = new Lazy<string>(() => this.m_ItemPath.ParentPath);
			this.m_Path = new Lazy<string>(() => this.m_ItemPath.Path);
		}
	}
}
