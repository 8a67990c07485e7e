using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  /// <summary>
  /// Default implementation of the <see cref="IDefaultSortResolver"/>.
  /// </summary>
  /// <obsolete>This class will be removed in version 5 of Aldevel for Sitecore.</obsolete>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class DefaultSortResolver : IDefaultSortResolver
  {
    #region Fields

    private readonly IAldevelFieldTranslator m_AldevelFieldTranslator;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion
    
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultSortResolver"/> class.
    /// </summary>
    /// <param name="p_AldevelFieldTranslator">The aldevel field translator.</param>
    public DefaultSortResolver(
      IAldevelFieldTranslator p_AldevelFieldTranslator)
    {
      Precondition.NotNull(p_AldevelFieldTranslator, () => p_AldevelFieldTranslator);

      m_AldevelFieldTranslator = p_AldevelFieldTranslator;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets the default sort field.
    /// </summary>
    /// <param name="p_SortField">The sort field.</param>
    /// <param name="p_SitecoreContext">The sitecore context.</param>
    /// <returns>The default sort field.</returns>
    public string GetDefaultSortField(string p_SortField, ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      string defaultSortField = p_SortField;
      // A null or empty value is returned unchanged, without translation.
      if (!string.IsNullOrEmpty(defaultSortField))
      {
        string potentialSortField;
        // The value may be an item id. When it resolves to a named item, that name is used.
        // Otherwise the raw value is translated as given.
        if (TryGetSortItemName(p_SortField, p_SitecoreContext, out potentialSortField))
        {
          defaultSortField = potentialSortField;
        }

		defaultSortField = m_AldevelFieldTranslator.ToAldevelFieldName(defaultSortField);
      }

      return defaultSortField;
    }

    private bool TryGetSortItemName(string p_SortField, ISitecoreContext p_SitecoreContext, out string p_FoundSortField)
    {
      bool found = false;
      p_FoundSortField = p_SortField;
      // Lookup failures are logged at debug level and treated as "not found", so a plain field
      // name still goes through.
      try
      {
        IItem sortItem = p_SitecoreContext.GetCurrentDatabase().GetItem(p_SortField);
        if (sortItem != null && !string.IsNullOrEmpty(sortItem.Name))
        {
          p_FoundSortField = sortItem.Name;
          found = true;
        }
      }
      catch (Exception ex)
      {
        s_Logger.Debug(ex.Message + string.Format("Error while trying to find the default sort field with ID {0}", p_SortField));
      }

      return found;
    }

    #endregion
  }
}
