/*
 * Exposes the field map's external field configurations as FieldInformation, pairing each
 * FieldName with its FieldTypeName.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class ExternalFieldFetcher : IFieldFetcher
	{
		private readonly IAldevelFieldMap m_AldevelFieldMap;

	    /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_AldevelFieldMap"/> is null</exception>
	    public ExternalFieldFetcher(IAldevelFieldMap p_AldevelFieldMap)
		{
			Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);
			m_AldevelFieldMap = p_AldevelFieldMap;
		}

		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			// The projection is deferred, so the field map is read each time the result is
			// enumerated, not when this method is called.
			return m_AldevelFieldMap.GetExternalFieldConfigurations().Select(fieldConfig => new FieldInformation(fieldConfig.FieldName, fieldConfig.FieldTypeName));
		}
	}
}
