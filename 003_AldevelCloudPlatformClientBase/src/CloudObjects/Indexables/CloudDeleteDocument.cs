using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexables
{
	/// <summary>
	/// Represents the details required to delete a document
	/// </summary>
	/// <seealso cref="Framework.Serialization.AbstractCloudObject" />
	/// <seealso cref="ICloudDeleteDocument" />
	public class CloudDeleteDocument : AbstractCloudObject, ICloudDeleteDocument
	{
		#region Constants

		/// <summary>
		/// The name of the document id property
		/// </summary>
		private const string PROPERTY_DOCUMENT_ID = "DocumentId";

		/// <summary>
		/// The name of the ordering id property
		/// </summary>
		private const string PROPERTY_ORDERING_ID = "OrderingId";

		/// <summary>
		/// The name of the delete children property
		/// </summary>
		private const string PROPERTY_DELETE_CHILDREN = "DeleteChildren";

		#endregion Constants

		#region Properties
		/// <summary>
		/// Gets or sets the document id.
		/// </summary>
		/// <value>
		/// The document id.
		/// </value>
		public string DocumentId
		{
			// Property names are the keys the object stores, so renaming a constant changes what
			// is stored under that key.
			get { return GetProperty(PROPERTY_DOCUMENT_ID, ""); }
			set { SetProperty(PROPERTY_DOCUMENT_ID, value); }
		}

		/// <summary>
		/// Gets or sets the ordering id.
		/// </summary>
		/// <value>
		/// The ordering id.
		/// </value>
		public long OrderingId
		{
			// A missing ordering id reads as 0L; the long default keeps the stored type consistent
			// with the setter.
			get { return GetProperty(PROPERTY_ORDERING_ID, 0L); }
			set { SetProperty(PROPERTY_ORDERING_ID, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to delete children.
		/// </summary>
		/// <value>
		///   <c>true</c> if [delete children]; otherwise, <c>false</c>.
		/// </value>
		public bool DeleteChildren
		{
			// A missing flag reads as false, so children are only removed when this was set
			// explicitly.
			get { return GetProperty(PROPERTY_DELETE_CHILDREN, false); }
			set { SetProperty(PROPERTY_DELETE_CHILDREN, value); }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CloudDeleteDocument" /> class.
		/// </summary>
		/// <param name="p_DocumentId">The document id.</param>
		/// <param name="p_OrderingId">The ordering id.</param>
		/// <param name="p_DeleteChildren">if set to <c>true</c> [delete children].</param>
		public CloudDeleteDocument(string p_DocumentId, long p_OrderingId, bool p_DeleteChildren)
		{
			// An empty document id is rejected here, before any property is stored, so a
			// constructed delete always names a document.
			Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);
			DocumentId = p_DocumentId;
			OrderingId = p_OrderingId;
			DeleteChildren = p_DeleteChildren;
		}
		#endregion Constructors
	}
}
