/*
 * Resolves the context index for an indexable by delegating to IFetchAldevelIndexUtilities, which
 * receives the indexable, the args and GetAldevelContextIndex as a callback that produces the
 * name. The settings, content search manager and reflection factory are held alongside the
 * utilities as readonly fields. The parameterless constructor builds default implementations, and
 * the other constructor accepts substitutes.
 */
using Aldevel.Framework;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Utils;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;

namespace Aldevel.SearchProvider.Processors
{
  public partial class FetchAldevelIndexOnly : FetchIndex
  {
    #region Attributes

    private readonly IAldevelSettings m_Settings;
    private readonly IContentSearchManager m_ContentSearchManager;
    private readonly IAldevelReflectionFactory m_ReflectionFactory;
    private readonly IFetchAldevelIndexUtilities m_FetchIndexUtilities;

    #endregion

    #region Constructor
    
    /// <summary>
    /// The default wiring creates settings over a SettingsWrapper, a ContentSearchManagerWrapper, a
    /// reflection factory and the index utilities. It then routes them through the checked
    /// constructor, so both paths go through the same validation.
    /// </summary>
    public FetchAldevelIndexOnly() : this(
      new Framework.AldevelSettings(new Framework.Utils.SettingsWrapper()),
      new Framework.ContentSearch.ContentSearchManagerWrapper(),
      new Framework.Utils.AldevelReflectionFactory(),
      new SearchProvider.Utils.FetchAldevelIndexUtilities())
    {
    }

    public FetchAldevelIndexOnly(IAldevelSettings p_AldevelSettings, IContentSearchManager p_ContentSearchManager, IAldevelReflectionFactory p_ReflectionFactory, IFetchAldevelIndexUtilities p_FetchAldevelIndexUtilities)
    {
      // Each dependency is checked before any field is assigned. A null argument therefore fails
      // construction instead of surfacing later, when GetContextIndex runs.
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);
      Precondition.NotNull(p_ReflectionFactory, () => p_ReflectionFactory);
      Precondition.NotNull(p_FetchAldevelIndexUtilities, () => p_FetchAldevelIndexUtilities);
      
      m_Settings = p_AldevelSettings;
      m_ContentSearchManager = p_ContentSearchManager;
      m_ReflectionFactory = p_ReflectionFactory;
      m_FetchIndexUtilities = p_FetchAldevelIndexUtilities;
    }

    #endregion

    /// <summary>
    /// Only AldevelGetContextAldevelIndexArgs are accepted. The index name comes from the
    /// utilities, which receive GetAldevelContextIndex as a callback.
    /// </summary>
    protected override string GetContextIndex(IIndexable p_Indexable, GetContextIndexArgs p_Args)
    {
      Precondition.InstanceOf<AldevelGetContextAldevelIndexArgs>(p_Args, () => p_Args);

      return m_FetchIndexUtilities.GetIndexName(p_Indexable, p_Args, GetAldevelContextIndex);
    }
  }
}
