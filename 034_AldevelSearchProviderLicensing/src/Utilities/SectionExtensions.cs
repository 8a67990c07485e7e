/*
 * ID helpers for the removal actions: parse string IDs into Sitecore IDs, find a section by ID,
 * and test an ID against a set.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sitecore.Data;
using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.SearchProvider.Licensing.Utilities
{
	public static class SectionExtensions
	{
		public static Section FindSection([NotNull] this Sections p_Sections, [CanBeNull] string p_SectionId)
		{
			ID sectionId = new ID(p_SectionId);
			// Returns null when no section matches.
			return p_Sections.FirstOrDefault(section => section.ID.MatchesId(sectionId));
		}

		[NotNull]
		public static ID[] ConvertToIDs([NotNull] this IEnumerable<string> p_IdStrings)
		{
			return p_IdStrings.Select(idString => new ID(idString)).ToArray();
		}

		public static bool MatchesId([NotNull] this ID p_Id, [NotNull] params ID[] p_Ids)
		{
			// An empty set never matches.
			return p_Ids.Any(p_Id.Equals);
		}
	}
}
