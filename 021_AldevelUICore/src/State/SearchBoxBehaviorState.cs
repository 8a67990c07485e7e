
/*
 * Holds the search box settings: the active suggestion behavior, the omnibox timeout, the
 * suggestion delay and two omnibox add-on switches. A new state starts from the constants: omnibox
 * behavior, timeout 2000, delay 500, top query add-on off, ML query suggest add-on on, and version
 * 1.
 */
namespace Aldevel.UI.Core.State
{
  public class SearchBoxBehaviorState : BaseControlState
  {
    private const int VERSION = 1;

    public const int DEFAULT_OMNIBOX_TIMEOUT = 2000;
    [System.Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
    public const bool DEFAULT_ENABLE_TOP_QUERY_ADDON_VALUE = false;
    public const bool DEFAULT_ENABLE_ML_QUERY_SUGGEST_ADDON_VALUE = true;
    public const int DEFAULT_SEARCH_BOX_SUGGESTIONS_DELAY = 500;

    public int OmniboxTimeout { get; set; }
    [System.Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
    public bool OmniboxEnableTopQueryAddon { get; set; }
    public bool OmniboxEnableMLQuerySuggestAddon { get; set; }
    public int SearchBoxSuggestionsDelay { get; set; }

    public Behavior CurrentBehavior
    {
      get;
      set;
    }

    public SearchBoxBehaviorState()
    {
      CurrentBehavior = Behavior.OmniboxEnabled;
      SearchBoxSuggestionsDelay = DEFAULT_SEARCH_BOX_SUGGESTIONS_DELAY;
      OmniboxTimeout = DEFAULT_OMNIBOX_TIMEOUT;
      OmniboxEnableTopQueryAddon = false;
      OmniboxEnableMLQuerySuggestAddon = DEFAULT_ENABLE_ML_QUERY_SUGGEST_ADDON_VALUE;
      Version = VERSION;
    }

    /// <summary>
    /// Compares by value, so callers can test the stored behavior against any member of the enum
    /// below.
    /// </summary>
    public bool IsCurrentState(Behavior p_Behavior)
    {
      return CurrentBehavior == p_Behavior;
    }

    public enum Behavior
    {
      NoSuggestions,
      OmniboxEnabled,
      SearchAsYouTypeEnabled
    }
  }
}
