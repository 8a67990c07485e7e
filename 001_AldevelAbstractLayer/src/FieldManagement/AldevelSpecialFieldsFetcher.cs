/*
 * Supplies a fixed pair of fields, lastRebuildDate as a date and permanentid as a string, building
 * a new array on each call.
 */
using System.Collections.Generic;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class AldevelSpecialFieldsFetcher : IFieldFetcher
	{
		public IEnumerable<FieldInformation> ListFieldInformation()
		{
			return new[]
			{
                new FieldInformation("lastRebuildDate", FieldType.DATE),
                new FieldInformation("permanentid", FieldType.STRING),
			};
		}
	}
}
