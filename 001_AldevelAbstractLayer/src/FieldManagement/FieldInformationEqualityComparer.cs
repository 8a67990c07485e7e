/*
 * Treats two FieldInformation values as equal when their original field names match ignoring case,
 * with a matching case-insensitive hash, so "Title" and "title" collide in sets and Distinct.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Utils;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class FieldInformationEqualityComparer : IEqualityComparer<FieldInformation>
	{
		public bool Equals(FieldInformation p_FieldInformation1, FieldInformation p_FieldInformation2)
		{
			return p_FieldInformation1.OriginalFieldName.EqualsIgnoreCase(p_FieldInformation2.OriginalFieldName);
		}

		public int GetHashCode(FieldInformation p_FieldInformation)
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(p_FieldInformation.OriginalFieldName);
		}
	}
}
