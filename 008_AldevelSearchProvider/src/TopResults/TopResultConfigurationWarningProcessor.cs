/*
 * Adds content editor warnings to Top Result items, which are recognized by a fixed template ID.
 * The Sitecore pipeline overload wraps its arguments and hands them to the interface overload,
 * which reads the item's queries and linked documents fields. It adds up to two independent
 * warnings, one for empty fields and one for linked items that cannot be found in the context
 * database.
 */
using System;
using Aldevel.Framework;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Data;
using Sitecore.Pipelines.GetContentEditorWarnings;
using System.Reflection;
using System.Text;
using CNL = Aldevel.Framework.CNL;
using GetContentEditorWarningsArgsWrapper = Aldevel.SearchProvider.Pipelines.GetContentEditorWarningsArgsWrapper;

namespace Aldevel.SearchProvider.TopResults
{
  /// <summary>
  /// Top Result configuration content editor warning processor class.
  /// </summary>
  public class TopResultConfigurationWarningProcessor : IProcessor<GetContentEditorWarningsArgs>
  {
    #region Constants

    /// <summary>
    /// Suffix shared by both warnings, so each one ends by saying the Top Result will not be
    /// synchronized.
    /// </summary>
    private const string TOP_RESULT_WILL_NOT_SYNCHRONIZE_MESSAGE =
      "This Top Result will not be synchronized with Aldevel Enterprise Search.";

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TopResultConfigurationWarningProcessor() : this(new SitecoreContextWrapper())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public TopResultConfigurationWarningProcessor(ISitecoreContext p_SitecoreContext)
    {
      // The context supplies the database used to resolve linked item paths; the default
      // constructor passes a new context wrapper.
      CNL.Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      m_SitecoreContext = p_SitecoreContext;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Processes the get content editor 
    /// warnings event's args
    /// </summary>
    /// <param name="p_Args">The get content editor warnings event's args.</param>
    public void Process(GetContentEditorWarningsArgs p_Args)
    {
      // Converts the Sitecore arguments into the wrapper interface so the same logic can run on
      // either kind of argument.
      Process(new GetContentEditorWarningsArgsWrapper(p_Args));
    }

    /// <summary>
    /// Processes the get content editor 
    /// warnings event's args
    /// </summary>
    /// <param name="p_Args">The get content editor warnings event's args.</param>
    public void Process(IGetContentEditorWarningsArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      CNL.Precondition.NotNull(p_Args, () => p_Args);
      IItem topResultItem = p_Args.Item;

      // A null item or any other template ends processing silently, with no warning added.
      if (ValidateItemTemplateId(topResultItem))
      {
        string linkedItems = topResultItem.GetFieldValue("TopResultDocuments");

        bool isQueriesFieldEmpty =
          string.IsNullOrEmpty(topResultItem.GetFieldValue("TopResultQueries"));
        bool isItemFieldEmpty =
          string.IsNullOrEmpty(linkedItems);
        // The existence check runs even when the field is empty; an empty value splits into zero
        // paths and counts as valid, so only the empty-field warning appears.
        bool itemsExist = ValidateLinkedItemsExist(linkedItems);

        if (isQueriesFieldEmpty || isItemFieldEmpty)
        {
          AddEmptyFieldWarning(p_Args, isQueriesFieldEmpty, isItemFieldEmpty);
        }
        // This check is separate from the empty-field check, so one call can add both warnings.
        if (! itemsExist)
        {
          AddMissingLinkedItemsWarning(p_Args);
        }
      }
      s_Logger.TraceExiting(nameof(Process));
    }

    #endregion

    #region Private methods

    private bool ValidateItemTemplateId(IItem p_Item)
    {
      // The ID is formatted as a string and compared case-insensitively against the fixed template
      // ID.
      return p_Item != null
        && new ID(p_Item.TemplateID).ToString().EqualsIgnoreCase("{CEAE335B-2DE6-4FD4-9532-901981C81FF3}");
    }

    private bool ValidateLinkedItemsExist(string p_LinkedItems)
    {
      s_Logger.TraceEntering(nameof(ValidateLinkedItemsExist));
      bool valid = true;
      // Paths are separated by '|' and empty segments are dropped, so "a||b" gives two lookups.
      string[] itemPaths = p_LinkedItems.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
      // Lookups use the current context database, not the database the Top Result item came from.
      IDatabaseWrapper sitecoreDb = m_SitecoreContext.GetCurrentDatabase();
      foreach (string itemPath in itemPaths)
      {
        IItem linkedItem = sitecoreDb.GetItem(itemPath);
        // The loop keeps going after a miss, so every path is looked up, and one missing item
        // makes the result false.
        if (linkedItem == null)
        {
          valid = false;
        }
      }
      s_Logger.TraceExiting(nameof(ValidateLinkedItemsExist));
      return valid;
    }

    private void AddEmptyFieldWarning(IGetContentEditorWarningsArgs p_Args, bool p_IsQueriesFieldEmpty, bool p_IsItemFieldEmpty)
    {

      StringBuilder warningMessage = new StringBuilder();
      if (p_IsQueriesFieldEmpty)
      {
        warningMessage.Append("'Queries'");
      }
      if (p_IsQueriesFieldEmpty && p_IsItemFieldEmpty)
      {
        warningMessage.Append(" and ");
      }
      if (p_IsItemFieldEmpty)
      {
        warningMessage.Append("'Items'");
      }
      // With both fields empty the text starts "'Queries' and 'Items' must be set."; with only
      // Items empty it starts "'Items' must be set.".
      warningMessage.AppendFormat(" must be set. {0}", TOP_RESULT_WILL_NOT_SYNCHRONIZE_MESSAGE);

      // The second argument to Add is an empty string.
      p_Args.Add(warningMessage.ToString(), "");
    }

    private void AddMissingLinkedItemsWarning(IGetContentEditorWarningsArgs p_Args)
    {
      string warningMessage = string.Format("All linked items must exist. {0}", TOP_RESULT_WILL_NOT_SYNCHRONIZE_MESSAGE);
      p_Args.Add(warningMessage, "");
    }

    #endregion

    #region Attributes

    private readonly ISitecoreContext m_SitecoreContext;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
