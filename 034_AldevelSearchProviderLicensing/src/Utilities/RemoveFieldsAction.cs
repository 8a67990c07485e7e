/*
 * Removes the listed fields, matched by item field ID, from one editor section found by its ID.
 */
using JetBrains.Annotations;
using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.SearchProvider.Licensing.Utilities
{
	public class RemoveFieldsAction
	{
		private readonly string[] m_FieldsToRemove;

		private readonly string m_SectionId;

		public RemoveFieldsAction([NotNull] string p_SectionId, [NotNull] params string[] p_FieldsToRemove)
		{
			m_SectionId = p_SectionId;
			m_FieldsToRemove = p_FieldsToRemove;
		}

		public void Process([NotNull] Sections p_Sections)
		{
			Section section = p_Sections.FindSection(m_SectionId);
			// A missing section, including one already removed by an earlier action, is skipped.
			if (section != null)
			{
			    section.Fields.RemoveAll(field => field.ItemField.ID.MatchesId(m_FieldsToRemove.ConvertToIDs()));
			}
		}
	}
}
