/*
 * Exposes every field configuration in the field map as FieldInformation, using each config's
 * FieldName and its InputType converted to a string as the type name.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class FieldMapFetcher : IFieldFetcher
	{
		private readonly IAldevelFieldMap m_AldevelFieldMap;

	    /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_AldevelFieldMap"/> is null</exception>
        public FieldMapFetcher(IAldevelFieldMap p_AldevelFieldMap)
		{
			Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);
			m_AldevelFieldMap = p_AldevelFieldMap;
		}

		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			// Deferred like the external fetcher, so the map is read on each enumeration.
			return m_AldevelFieldMap.GetAllFieldsConfiguration().Select(fieldConfig => new FieldInformation(fieldConfig.FieldName, fieldConfig.InputType.ToString()));
		}
    }
}
