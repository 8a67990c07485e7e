using System;

namespace Aldevel.UI.State
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public class SearchBoxBehaviorState : BaseControlState
	{
		private const int VERSION = 1;

		public int OmniboxTimeout { get; set; }

		[Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
		public bool OmniboxEnableTopQueryAddon { get; set; }

		public bool OmniboxEnableMLQuerySuggestAddon { get; set; }

		[Obsolete("Use \"OmniboxEnableMLQuerySuggestAddon\" instead.")]
		public bool OmniboxEnableRevealQuerySuggestAddon
		{
			get { return OmniboxEnableMLQuerySuggestAddon; }
			set { OmniboxEnableMLQuerySuggestAddon = value; }
		}

		public int SearchBoxSuggestionsDelay { get; set; }

		public Behavior CurrentBehavior { get; set; }

		/// <summary>
		/// Constructeur.
		/// </summary>
		public SearchBoxBehaviorState()
		{
			// These defaults apply to a new state; deserialized XML overwrites any value it
			// contains.
			CurrentBehavior = Behavior.OmniboxEnabled;
			// Suggestions wait 500 ms by default, from DEFAULT_SEARCH_BOX_SUGGESTIONS_DELAY.
			SearchBoxSuggestionsDelay = DEFAULT_SEARCH_BOX_SUGGESTIONS_DELAY;
			// Omnibox timeout defaults to 2000 ms, from DEFAULT_OMNIBOX_TIMEOUT.
			OmniboxTimeout = DEFAULT_OMNIBOX_TIMEOUT;
			OmniboxEnableTopQueryAddon = false;
			OmniboxEnableMLQuerySuggestAddon = true;
			Version = VERSION;
		}

		/// <summary>
		/// Vérifier si l'état du comportement donné est le comportement courant.
		/// </summary>
		/// <param name="p_Behavior">Le comportement donné de la zone de recherche.</param>
		/// <returns>
		/// <see langword="true" /> si le comportement donné est le comportement courant de la zone de recherche; sinon, <see langword="false" />.
		/// </returns>
		public bool IsCurrentState(Behavior p_Behavior)
		{
			return CurrentBehavior == p_Behavior;
		}

		/// <summary>
		/// Énumération des comportement possible pour la zone de recherche.
		/// </summary>
		public enum Behavior
		{
			NoSuggestions,
			OmniboxEnabled,
			SearchAsYouTypeEnabled
		}

		// Delay employé pour l'omnibox.
		public const int DEFAULT_OMNIBOX_TIMEOUT = 2000;

		// Si les 'Analytics Top Query Suggestions' doivent être activées dans l'omnibox.
		[Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
		// ReSharper disable once UnusedMember.Global
		public const bool DEFAULT_ENABLE_TOP_QUERY_ADDON_VALUE = false;

		// Si les 'ML query suggestions' doivent être activées dans l'omnibox.
		// ReSharper disable once UnusedMember.Global
		public const bool DEFAULT_ENABLE_ML_QUERY_SUGGEST_ADDON_VALUE = true;

		// Si les revealQuerySuggestions doivent être activées dans l'omnibox.
		[Obsolete("Use \"DEFAULT_ENABLE_ML_QUERY_SUGGEST_ADDON_VALUE\" instead.")]
		// ReSharper disable once UnusedMember.Global
		public const bool DEFAULT_ENABLE_REVEAL_QUERY_SUGGEST_ADDON_VALUE = true;

		// Le delay (anti-rebond) pour la zone de recherche.
		// ReSharper disable once UnusedMember.Global
		public const int DEFAULT_SEARCH_BOX_SUGGESTIONS_DELAY = 500;
	}
}
