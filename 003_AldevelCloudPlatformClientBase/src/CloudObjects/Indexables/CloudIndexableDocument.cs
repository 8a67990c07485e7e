using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexables
{
	/// <summary>
	/// Represents a Cloud Document used for indexing.
	/// </summary>
	/// <seealso cref="AbstractCloudObject" />
	/// <seealso cref="ICloudIndexableDocument" />
	public class CloudIndexableDocument : AbstractCloudObject, ICloudIndexableDocument
	{
		#region Constants

		/// <summary>
		/// The name of the id property
		/// </summary>
		private const string PROPERTY_ID = "id";

		/// <summary>
		/// The name of the clickable URI property
		/// </summary>
		private const string PROPERTY_CLICKABLE_URI = "clickableUri";

		/// <summary>
		/// The name of the compressed binary data property
		/// </summary>
		private const string PROPERTY_COMPRESSED_BINARY_DATA = "CompressedBinaryData";

		/// <summary>
		/// The name of the compressed binary data upload for file property.
		/// </summary>
		private const string PROPERTY_COMPRESSED_BINARY_DATA_FILE_ID = "CompressedBinaryDataFileId";

		/// <summary>
		/// The name of the document id property
		/// </summary>
		private const string PROPERTY_DOCUMENT_ID = "DocumentId";

		/// <summary>
		/// The name of the file name property
		/// </summary>
		private const string PROPERTY_FILE_NAME = "fileName";

		/// <summary>
		/// The name of the file type property
		/// </summary>
		private const string PROPERTY_FILE_TYPE = "fileType";

		/// <summary>
		/// The name of the retrieved date property
		/// </summary>
		private const string PROPERTY_RETRIEVED_DATE = "retrievedDate";

		/// <summary>
		/// The name of the modified date property
		/// </summary>
		private const string PROPERTY_MODIFIED_DATE = "modifiedDate";

		/// <summary>
		/// The name of the ordering id property
		/// </summary>
		private const string PROPERTY_ORDERING_ID = "OrderingId";

		/// <summary>
		/// The name of the original size property
		/// </summary>
		private const string PROPERTY_ORIGINAL_SIZE = "originalSize";

		/// <summary>
		/// The name of the indexed date property
		/// </summary>
		private const string PROPERTY_INDEXED_DATE = "indexedDate";

		/// <summary>
		/// The name of the Date property
		/// </summary>
		private const string PROPERTY_DATE = "date";

		/// <summary>
		/// The name of the size property
		/// </summary>
		private const string PROPERTY_SIZE = "size";

		/// <summary>
		/// The name of the parent id property
		/// </summary>
		private const string PROPERTY_PARENT_ID = "parentId";

		/// <summary>
		/// The name of the permissions property
		/// </summary>
		private const string PROPERTY_PERMISSIONS = "Permissions";

		/// <summary>
		/// The name of the printable URI property
		/// </summary>
		private const string PROPERTY_PRINTABLE_URI = "printableUri";

		/// <summary>
		/// The name of the title property
		/// </summary>
		private const string PROPERTY_TITLE = "title";
		#endregion Constants

		#region Properties

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		public string Id
		{
			// Id and DocumentId are stored under different keys ("id" and "DocumentId") and are
			// never kept in sync by this class.
			get { return GetProperty(PROPERTY_ID, ""); }
			set { SetProperty(PROPERTY_ID, value); }
		}

		/// <summary>
		/// Gets or sets the clickable URI.
		/// </summary>
		/// <value>
		/// The clickable URI.
		/// </value>
		public string ClickableUri
		{
			get { return GetProperty(PROPERTY_CLICKABLE_URI, ""); }
			set { SetProperty(PROPERTY_CLICKABLE_URI, value); }
		}

		/// <summary>
		/// Gets or sets the date.
		/// </summary>
		/// <value>
		/// The date.
		/// </value>
		public string Date
		{
			// Dates are kept as strings, so the class does not check or convert their format.
			get { return GetProperty(PROPERTY_DATE, ""); }
			set { SetProperty(PROPERTY_DATE, value); }
		}

		/// <summary>
		/// Gets or sets the document id.
		/// </summary>
		/// <value>
		/// The document id.
		/// </value>
		public string DocumentId
		{
			// The batch matches add, update and delete entries on this value, ignoring case, so it
			// must be filled before the document is added to a batch.
			get { return GetProperty(PROPERTY_DOCUMENT_ID, ""); }
			set { SetProperty(PROPERTY_DOCUMENT_ID, value); }
		}

		/// <summary>
		/// Gets or sets the name of the file.
		/// </summary>
		/// <value>
		/// The name of the file.
		/// </value>
		public string FileName
		{
			get { return GetProperty(PROPERTY_FILE_NAME, ""); }
			set { SetProperty(PROPERTY_FILE_NAME, value); }
		}

		/// <summary>
		/// Gets or sets the type of the file.
		/// </summary>
		/// <value>
		/// The type of the file.
		/// </value>
		public string FileType
		{
			get { return GetProperty(PROPERTY_FILE_TYPE, ""); }
			set { SetProperty(PROPERTY_FILE_TYPE, value); }
		}

		/// <summary>
		/// Gets or sets the indexed date.
		/// </summary>
		/// <value>
		/// The indexed date.
		/// </value>
		public string IndexedDate
		{
			get { return GetProperty(PROPERTY_INDEXED_DATE, ""); }
			set { SetProperty(PROPERTY_INDEXED_DATE, value); }
		}

		/// <summary>
		/// Gets or sets the retrieved date.
		/// </summary>
		/// <value>
		/// The retrieved date.
		/// </value>
		public string RetrievedDate
		{
			get { return GetProperty(PROPERTY_RETRIEVED_DATE, ""); }
			set { SetProperty(PROPERTY_RETRIEVED_DATE, value); }
		}

		/// <summary>
		/// Gets or sets the modified date.
		/// </summary>
		/// <value>
		/// The modified date.
		/// </value>
		public string ModifiedDate
		{
			get { return GetProperty(PROPERTY_MODIFIED_DATE, ""); }
			set { SetProperty(PROPERTY_MODIFIED_DATE, value); }
		}

		/// <summary>
		/// Gets or sets the ordering id.
		/// </summary>
		/// <value>
		/// The ordering id.
		/// </value>
		public long OrderingId
		{
			// A missing ordering id reads as 0L; the long literal keeps the default the same type
			// as the property.
			get { return GetProperty(PROPERTY_ORDERING_ID, 0L); }
			set { SetProperty(PROPERTY_ORDERING_ID, value); }
		}

		/// <summary>
		/// Gets or sets the original size.
		/// </summary>
		/// <value>
		/// The original size.
		/// </value>
		public int OriginalSize
		{
			// OriginalSize and Size are separate entries; nothing here derives one from the other,
			// and both read 0 when absent.
			get { return GetProperty(PROPERTY_ORIGINAL_SIZE, 0); }
			set { SetProperty(PROPERTY_ORIGINAL_SIZE, value); }
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		public int Size
		{
			get { return GetProperty(PROPERTY_SIZE, 0); }
			set { SetProperty(PROPERTY_SIZE, value); }
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title
		{
			get { return GetProperty(PROPERTY_TITLE, ""); }
			set { SetProperty(PROPERTY_TITLE, value); }
		}

		/// <summary>
		/// Gets or sets the parent id.
		/// </summary>
		/// <value>
		/// The parent id.
		/// </value>
		public string ParentId
		{
			get { return GetProperty(PROPERTY_PARENT_ID, ""); }
			set { SetProperty(PROPERTY_PARENT_ID, value); }
		}

		/// <summary>
		/// Gets or sets the permissions.
		/// </summary>
		/// <value>
		/// The permissions.
		/// </value>
		public IEnumerable<CloudPermissionLevel> Permissions
		{
			// A missing permissions entry reads as an empty sequence rather than null. The setter
			// stores the given sequence as is, so a lazy query is run again on each enumeration.
			get { return GetProperty<IEnumerable<CloudPermissionLevel>>(PROPERTY_PERMISSIONS, Enumerable.Empty<CloudPermissionLevel>()); }
			set { SetProperty(PROPERTY_PERMISSIONS, value); }
		}

		/// <summary>
		/// Gets or sets the printable URI.
		/// </summary>
		/// <value>
		/// The printable URI.
		/// </value>
		public string PrintableUri
		{
			get { return GetProperty(PROPERTY_PRINTABLE_URI, ""); }
			set { SetProperty(PROPERTY_PRINTABLE_URI, value); }
		}

		/// <summary>
		/// Gets or sets the compressed raw binary data.
		/// </summary>
		/// <value>
		/// The compressed raw binary data.
		/// </value>
		public byte[] CompressedRawBinaryData { get; set; }

		/// <summary>
		/// Gets or sets the compressed binary data.
		/// </summary>
		/// <value>
		/// The compressed binary data.
		/// </value>
		public string CompressedBinaryData
		{
			// This string entry and CompressedRawBinaryData are independent; setting one never
			// updates the other.
			get { return GetProperty(PROPERTY_COMPRESSED_BINARY_DATA, ""); }
			set { SetProperty(PROPERTY_COMPRESSED_BINARY_DATA, value); }
		}

		/// <summary>
		/// Gets or sets the compressed binary data for file.
		/// </summary>
		/// <value>
		/// The compressed binary data for file.
		/// </value>
		public string CompressedBinaryDataFileId
		{
			// A missing file id reads as an empty string, the same as one set to "".
			get { return GetProperty(PROPERTY_COMPRESSED_BINARY_DATA_FILE_ID, ""); }
			set { SetProperty(PROPERTY_COMPRESSED_BINARY_DATA_FILE_ID, value); }
		}

		/// <summary>
		/// Gets the metadata.
		/// </summary>
		/// <value>
		/// The metadata.
		/// </value>
		public IDictionary<string, object> Metadata
		{
			// Returns the document itself, so writes through Metadata go into the same store as
			// the typed properties, and a key such as "title" changes Title.
			get { return this; }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CloudIndexableDocument" /> class.
		/// </summary>
		public CloudIndexableDocument()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CloudIndexableDocument" /> class.
		/// </summary>
		/// <param name="p_Dictionary">The dictionary.</param>
		public CloudIndexableDocument(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
		{
		}

		#endregion Constructors

	}
}
