/*
 * Pairs a condition with editor sections and per-section field removals to apply when it holds;
 * the condition is evaluated again on each Process call.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Collections;
using JetBrains.Annotations;
using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.SearchProvider.Licensing.Utilities
{
	public class RemoveActions
	{
		private readonly Func<bool> m_IsValid;

		public readonly IList<RemoveFieldsAction> FieldsToRemove;

		public readonly IList<string> SectionsToRemove;

		public RemoveActions([NotNull] Func<bool> p_IsValidDelegate)
		{
			m_IsValid = p_IsValidDelegate;
			SectionsToRemove = new List<string>();
			FieldsToRemove = new List<RemoveFieldsAction>();
		}

		public void Process([NotNull] Sections p_Sections)
		{
			if (m_IsValid())
			{
				// Fields go first, then any section whose ID is listed in SectionsToRemove is
				// dropped whole.
				FieldsToRemove.ForEach(action => action.Process(p_Sections));
				p_Sections.RemoveAll(section => section.ID.MatchesId(SectionsToRemove.ConvertToIDs()));
			}
		}
	}
}
