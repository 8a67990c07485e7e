/*
 * Wizard page that, when the user moves forward, reactivates disabled security entities on the
 * cloud Aldevel search indexes. It calls the index communication once for each entry the
 * security-provider grouping yields. Any exception is logged and shown through the UnexpectedError
 * literal, and the page then refuses to advance.
 */
using System;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class ReactivateDisabledSecurityEntitiesWizardFormPage : AldevelWizardFormPage
  {
    #region Fields
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    // ReSharper disable InconsistentNaming
    protected Literal UnexpectedError;
    // ReSharper restore InconsistentNaming
    #endregion

    #region Constructors

    public ReactivateDisabledSecurityEntitiesWizardFormPage()
      : this(new AldevelIndexFetcher())
    {
    }

    public ReactivateDisabledSecurityEntitiesWizardFormPage(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(() => p_AldevelIndexFetcher);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }
    #endregion

    #region Overridden members

    /// <inheritdoc />
    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      // Hidden on every load so the error shows only on the postback where the failure happened.
      UnexpectedError.Visible = false;
    }

    /// <inheritdoc />
    public override bool ActivePageChangingToNextPage()
    {
      bool reactivateDisabledSecurityEntitiesResult = false;
      try
      {
        // Indexes are narrowed to cloud ones and grouped by security provider before any
        // reactivation call is made.
        m_AldevelIndexFetcher.GetAldevelSearchIndexes()
          .Cast<IProviderIndex>()
          .WhereIsCloud()
          .GroupBySecurityProvider()
          .ForEach(index => index.IndexCommunication.ReactivateDisabledSecurityEntities());

        reactivateDisabledSecurityEntitiesResult = true;
      }
      catch (Exception e)
      {
        // A failure stops the remaining calls, and groups already handled stay reactivated.
        // Returning false keeps the wizard on this page.
        s_Logger.Error(e.Message, e);
        UnexpectedError.Visible = true;
      }

      return reactivateDisabledSecurityEntitiesResult;
    }
    #endregion
  }
}
