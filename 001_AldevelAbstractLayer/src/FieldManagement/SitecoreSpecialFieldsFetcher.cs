namespace Aldevel.AbstractLayer.FieldManagement
{
	#region Using Directives

	using System.Collections.Generic;
	using System.Linq;

	using Aldevel.Framework.Fields.Config;

	#endregion

	/// <summary>
	/// This class retrieves some commonly known special fields
	/// http://sdn.sitecore.net/upload/sitecore6/60/search_and_indexing_sc60_a4.pdf
	/// </summary>
	public class SitecoreSpecialFieldsFetcher : IFieldFetcher
	{
		/// <summary>
		/// Copy of the special fields.
		/// </summary>
		private IEnumerable<FieldInformation> m_FieldsCache;

		/// <summary>
		/// Lists the commonly known Sitecore special fields.
		/// </summary>
		/// <returns>The fields as an IEnumerable of FieldInformation</returns>
		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			// The first call stores a lazy Select, so each enumeration builds new FieldInformation
			// objects and callers never share instances with the static collection.
			return m_FieldsCache
				   ?? (m_FieldsCache = SitecoreSpecialFields.GetFieldsInformation()
					                                       .Select(p_Field => new FieldInformation(p_Field.OriginalFieldName, p_Field.FieldType)));
		}
	}
}
