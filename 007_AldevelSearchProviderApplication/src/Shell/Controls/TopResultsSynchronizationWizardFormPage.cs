using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.SearchProvider.Applications.HtmlControls;
using Aldevel.SearchProviderBase.TopResults;
using Sitecore.Diagnostics;
using Control = Sitecore.Web.UI.HtmlControls.Control;
using Literal = Sitecore.Web.UI.HtmlControls.Literal;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// The top results synchronization wizard form page.
  /// </summary>
  public class TopResultsSynchronizationWizardFormPage : AldevelWizardFormPage
  {
    /// <summary>
    /// The sitecore factory.
    /// </summary>
    private readonly ISitecoreFactory m_SitecoreFactory;

    /// <summary>
    /// The top results synchronization performer.
    /// </summary>
    private readonly ITopResultsSynchronizationPerformer m_TopResultsSynchronizationPerformer;

    /// <summary>
    /// The database list.
    /// </summary>
    protected System.Web.UI.Control DatabaseList;

    /// <summary>
    /// The select at least one database message literal.
    /// </summary>
    protected Literal SelectAtLeastOneDatabaseMessageLiteral;

    /// <summary>
    /// Initializes a new instance of the <see cref="TopResultsSynchronizationWizardFormPage" /> class.
    /// </summary>
    public TopResultsSynchronizationWizardFormPage()
      : this(new SitecoreFactoryWrapper(), new TopResultsSynchronizationPerformer())
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="TopResultsSynchronizationWizardFormPage"/> class.
    /// </summary>
    /// <param name="p_SitecoreFactory">
    /// The sitecore factory.
    /// </param>
    /// <param name="p_TopResultsSynchronizationPerformer">
    /// The top results synchronization performer.
    /// </param>
    public TopResultsSynchronizationWizardFormPage(ISitecoreFactory p_SitecoreFactory, ITopResultsSynchronizationPerformer p_TopResultsSynchronizationPerformer)
    {
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_TopResultsSynchronizationPerformer, () => p_TopResultsSynchronizationPerformer);
      
      m_SitecoreFactory = p_SitecoreFactory;
      m_TopResultsSynchronizationPerformer = p_TopResultsSynchronizationPerformer;
    }

    /// <inheritdoc />
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The warning is hidden on every load and only shown again when Next is pressed with nothing
      // selected.
      SelectAtLeastOneDatabaseMessageLiteral.Visible = false;
    }

    /// <inheritdoc />
    public override bool ActivePageChangingToNextPage()
    {
      // The page stays put unless at least one database is selected and synchronization has been
      // requested.
      bool moveToNextPage = false;

      IEnumerable<string> selectedDatabases = GetSelectedDatabases();
      if(selectedDatabases.Any())
      {
        // Synchronization runs inside the Next click, so the move to the next page waits until the
        // call returns.
        m_TopResultsSynchronizationPerformer.SynchronizeTopResults(selectedDatabases, true);
        moveToNextPage = true;
      }
      else
      {
        // With no database checked, nothing is synchronized and the warning is shown instead.
        SelectAtLeastOneDatabaseMessageLiteral.Visible = true;
      }

      return moveToNextPage;
    }

    /// <inheritdoc />
    protected override void CreateChildControls()
    {
      // Checkboxes are added before the base creates child controls, so they exist when posted
      // values are read back.
      IEnumerable<string> databaseNames = GetDatabaseNames();
      AppendDatabaseItems(DatabaseList, databaseNames);

      base.CreateChildControls();
    }

    /// <summary>
    /// Gets the database names.
    /// </summary>
    /// <returns>The database names.</returns>
    private IEnumerable<string> GetDatabaseNames()
    {
      // System databases are left out, so they can never be picked for synchronization.
      return m_SitecoreFactory.GetDatabaseNames()
                              .Except(SitecoreConstants.SystemDatabaseNames);
    }

    /// <summary>
    /// Appends the database items.
    /// </summary>
    /// <param name="p_List">The list.</param>
    /// <param name="p_DatabaseNames">The database names.</param>
    private void AppendDatabaseItems(System.Web.UI.Control p_List, IEnumerable<string> p_DatabaseNames)
    {
      foreach(var databaseName in p_DatabaseNames)
      {
        p_List.Controls.Add(CreateDatabaseListItemControl(databaseName));
      }
    }

    /// <summary>
    /// Creates the database list item control.
    /// </summary>
    /// <param name="p_DatabaseName">Name of the database.</param>
    /// <returns>The created list item control.</returns>
    private ListItem CreateDatabaseListItemControl(string p_DatabaseName)
    {
      // The checkbox ID is derived from the database name, while the Header keeps the raw name
      // that is sent to synchronization.
      var parsedId = Control.GetUniqueID(p_DatabaseName);
      var listItem = new ListItem();
      var checkbox = new Sitecore.Web.UI.HtmlControls.Checkbox{ID = parsedId, Header = p_DatabaseName};

      listItem.Controls.Add(checkbox);

      return listItem;
    }

    /// <summary>
    /// Gets the names of the checked databases.
    /// </summary>
    /// <returns>The selected database names.</returns>
    private IEnumerable<string> GetSelectedDatabases()
    {
      var selectedDatabases = new List<string>();

      var databaseList = DatabaseList.Controls;
      // Only ListItem children holding checked checkboxes count; anything else in the list is
      // skipped.
      foreach(Control listControlChild in databaseList)
      {
        var listItem = listControlChild as ListItem;
        if(listItem != null)
        {
          foreach(Control listItemControlChild in listItem.Controls)
          {
            var databaseCheckbox = listItemControlChild as Sitecore.Web.UI.HtmlControls.Checkbox;

            if(databaseCheckbox != null && databaseCheckbox.Checked)
            {
              string header = databaseCheckbox.Header;
              // A checkbox with an empty header is skipped, so no blank database name is ever
              // passed on.
              if(!string.IsNullOrEmpty(header))
              {
                selectedDatabases.Add(header);
              }
            }
          }
        }
      }

      return selectedDatabases;
    }
  }
}
