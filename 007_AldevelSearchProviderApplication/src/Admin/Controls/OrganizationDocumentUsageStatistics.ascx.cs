/*
 * Shows an organization's indexed-document count against its licensed limit and flags high or
 * excessive usage. The count, the limit and the indexing-disabled flag live in ViewState so they
 * survive postbacks. OnLoad resets the labels to "NA", hides the warning and clears the usage
 * gauge. OnPreRender then writes the current values, so the properties must be set before
 * pre-render. Usage, the warning and the error panel are refreshed only when both the count and
 * the limit are at least 1.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Aldevel.SearchProvider.Applications.Admin.Controls
{
   public partial class OrganizationDocumentUsageStatistics : UserControl
   {
      #region Properties

      /// <summary>
      /// Usage ratio from which usage counts as high. It is passed to the gauge and checked by
      /// IsHighUsage.
      /// </summary>
      private const double HIGH_USAGE_THRESHOLD = 0.8;

      private const string NOT_AVAILABLE = "NA";

      private const string NUMBER_OF_ORG_DOCUMENTS_KEY = "NumberOfOrgDocuments";
      private const string MAXIMUM_NUMBER_OF_ORG_DOCUMENTS_KEY = "MaximumNumberOfDocuments";
      private const string INDEXING_IS_DISABLED = "IndexingIsDisabled";

      private const string NUMBER_OF_ORG_DOCUMENTS_TOOLTIP = "This is the total count of indexed documents of the organization.";

      private const string NEAR_LIMIT_WARNING_MESSAGE = "The current number of documents is approaching the organization limit of {0}.";
      private const string LIMIT_WARNING_MESSAGE_END = "Please remove any unnecessary documents; otherwise, your indexing operations may be blocked.";
      private const string LIMIT_EXCEEDED_WARNING_MESSAGE = "The current number of documents has exceeded the organization limit of {0}. " + LIMIT_WARNING_MESSAGE_END;
      private const string INDEXING_DISABLED_WARNING_MESSAGE = "Indexing has been disabled due to excessive document usage. Please contact Aldevel support to temporarily increase the license document count limit and resolve the issue. Otherwise, you may delete unneeded content sources and reduce the number of indexed documents prior to attempting a rebuild.";

      public long OrganizationNumberOfDocuments
      {
         // A missing entry reads as 0, which OnPreRender treats as not set.
         get { return (long) (ViewState[NUMBER_OF_ORG_DOCUMENTS_KEY] ?? 0L); }
         set { ViewState[NUMBER_OF_ORG_DOCUMENTS_KEY] = value; }
      }

      public int MaximumNumberOfOrganizationDocuments
      {
         get { return (int) (ViewState[MAXIMUM_NUMBER_OF_ORG_DOCUMENTS_KEY] ?? 0); }
         set { ViewState[MAXIMUM_NUMBER_OF_ORG_DOCUMENTS_KEY] = value; }
      }

      public bool IndexingIsDisabled
      {
         get { return (bool) (ViewState[INDEXING_IS_DISABLED] ?? false); }
         set { ViewState[INDEXING_IS_DISABLED] = value; }
      }

      #endregion

      protected override void OnLoad(EventArgs p_Args)
      {
         base.OnLoad(p_Args);

         InitializeControls();
      }

      protected override void OnPreRender(EventArgs p_Args)
      {
         base.OnPreRender(p_Args);

         // Values below 1 count as not supplied. Skipping the computation also avoids dividing by
         // a zero limit.
         var isOrganizationNumberOfDocumentsSet = OrganizationNumberOfDocuments >= 1;
         var isMaximumNumberOfOrganizationDocumentsSet = MaximumNumberOfOrganizationDocuments >= 1;

         // Overwrites the "NA" set in OnLoad, so an unset count shows "0".
         NumberOfOrganizationDocumentsLabel.Text = OrganizationNumberOfDocuments.ToString();
         NumberOfOrganizationDocumentsLabel.ToolTip = NUMBER_OF_ORG_DOCUMENTS_TOOLTIP;

         MaximumNumberOfOrganizationDocumentsLabel.Text = MaximumNumberOfOrganizationDocuments.ToString();

         if (isOrganizationNumberOfDocumentsSet && isMaximumNumberOfOrganizationDocumentsSet)
         {
            var organizationUsage = ComputeUsage(OrganizationNumberOfDocuments, MaximumNumberOfOrganizationDocuments);
            OrganizationOverLimitUsage.Usage = organizationUsage;

            RefreshWarningPanel(organizationUsage);
            RefreshErrorPanel();
         }
      }

      private void InitializeControls()
      {
         WarningPanel.Visible = false;

         NumberOfOrganizationDocumentsLabel.Text = NOT_AVAILABLE;
         MaximumNumberOfOrganizationDocumentsLabel.Text = NOT_AVAILABLE;

         OrganizationOverLimitUsage.Usage = null;
         OrganizationOverLimitUsage.HighUsageThreshold = HIGH_USAGE_THRESHOLD;
      }

      private double ComputeUsage(long p_Used, int p_Total)
      {
         // Two-decimal ratio, for example 1234 / 1500 = 0.8227, giving 0.82. It can exceed 1 once
         // the count passes the limit.
         return Math.Round(p_Used/(double) p_Total, 2);
      }

      private bool IsHighUsage(double p_Usage)
      {
         // Rounding happens first, so 799 of 1000 gives 0.799, which rounds to 0.8 and counts as
         // high.
         return p_Usage >= HIGH_USAGE_THRESHOLD;
      }

      private bool IsLimitExceeded()
      {
         // A count equal to the limit already counts as exceeded.
         return OrganizationNumberOfDocuments >= MaximumNumberOfOrganizationDocuments;
      }

      private void RefreshWarningPanel(double p_Usage)
      {
         // When indexing is disabled the error panel is shown instead, but the message text below
         // is still set.
         WarningPanel.Visible = IsHighUsage(p_Usage) && !IndexingIsDisabled;

         // Checked before high usage so an over-limit count gets the exceeded message rather than
         // the near-limit one.
         if (IsLimitExceeded())
         {
            WarningMessageLabel.Text = string.Format(LIMIT_EXCEEDED_WARNING_MESSAGE, MaximumNumberOfOrganizationDocuments);
         }
         else if (IsHighUsage(p_Usage))
         {
            WarningMessageLabel.Text = string.Format(NEAR_LIMIT_WARNING_MESSAGE, MaximumNumberOfOrganizationDocuments);
         }
      }

      private void RefreshErrorPanel()
      {
         // Visibility follows the flag on every pre-render where both values are set.
         ErrorPanel.Visible = IndexingIsDisabled;
         if (IndexingIsDisabled)
         {
            ErrorMessageLabel.Text = INDEXING_DISABLED_WARNING_MESSAGE;
         }
      }
   }
}
