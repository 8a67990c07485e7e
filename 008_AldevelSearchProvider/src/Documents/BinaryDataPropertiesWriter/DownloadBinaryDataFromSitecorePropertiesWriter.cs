/*
 * Marks an indexable item so its binary data must be downloaded, and records the source
 * indexable's unique ID as text in a BinaryDataLocation. WriteProperties checks the wrapped
 * indexable and its UniqueId before delegating to the base class. AddProperties reads
 * Indexable.UniqueId without checking it first, so it depends on those values being present.
 */
namespace Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter
{
	using System.Reflection;
	using Aldevel.AbstractLayer.Communication.Queue.MessageDefinition;
	using Aldevel.AbstractLayer.RepositoryItem;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Log;

	public class DownloadBinaryDataFromSitecorePropertiesWriter : AbstractBinaryDataPropertiesWriter
	{
		public override void WriteProperties(AldevelIndexableItem p_AldevelIndexableItem, IIndexableWrapper p_Indexable)
		{
			// Only the wrapped Indexable is checked here. If p_Indexable itself is null, this line
			// throws a NullReferenceException.
			Precondition.NotNull(p_Indexable.Indexable, () => p_Indexable.Indexable);
			Precondition.NotNull(p_Indexable.Indexable.UniqueId, () => p_Indexable.Indexable.UniqueId);

			base.WriteProperties(p_AldevelIndexableItem, p_Indexable);
		}

		protected override void AddProperties(AldevelIndexableItem p_AldevelIndexableItem, IIndexableWrapper p_Indexable)
		{
			s_Logger.TraceEntering("AddProperties");

			// The download flag and the location are always set together, so the item never
			// carries the flag without a location.
			p_AldevelIndexableItem.MustDownloadBinaryData = true;

			// DataInformation holds the string form of UniqueId, not the ID object.
			var binaryDataLocation = new BinaryDataLocation
			{
				DataInformation = p_Indexable.Indexable.UniqueId.ToString(),
			};

			p_AldevelIndexableItem.BinaryDataLocation = binaryDataLocation;

			s_Logger.TraceExiting("AddProperties");
		}

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
