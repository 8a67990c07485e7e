/*
 * Collects error and warning messages in two separate lists. Validity depends only on errors, so a
 * report with warnings alone is still valid. AppendAsGroup folds a sub-report in under a title and
 * adds one group entry for each of its lists that is not empty, so an empty sub-report leaves
 * nothing behind.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.ErrorReports
{
    public class ErrorReport : IErrorReport
    {
        public IList<IErrorReportMessage> Errors { get; private set; }
        public bool HasErrors
        {
            get
            {
                return Errors.Any();
            }
        }
        public bool HasWarnings
        {
            get
            {
                return Warnings.Any();
            }
        }
        public bool IsValid
        {
            get
            {
                return !HasErrors;
            }
        }
        public IList<IErrorReportMessage> Warnings { get; private set; }

        public ErrorReport()
        {
            Errors = new List<IErrorReportMessage>();
            Warnings = new List<IErrorReportMessage>();
        }
        #region Helper Methods
        
        public void AddError(string p_Message)
        {
            Precondition.NotEmpty(p_Message, () => p_Message);
            Errors.Add(new ErrorReportMessage(p_Message));
        }

        public void AddWarning(string p_Message)
        {
            // The text is checked with Precondition.NotEmpty before it is stored, and
            // ErrorReportMessage checks it again.
            Precondition.NotEmpty(p_Message, () => p_Message);
            Warnings.Add(new ErrorReportMessage(p_Message));
        }

        public void AppendAsGroup(string p_GroupTitle, IErrorReport p_SubReport)
        {
            Precondition.NotEmpty(p_GroupTitle, () => p_GroupTitle);
            Precondition.NotNull(p_SubReport, () => p_SubReport);

            // The group copies the sub-report's list at this moment, so messages added to the
            // sub-report afterwards do not appear here.
            if (p_SubReport.HasErrors)
            {
                Errors.Add(new ErrorReportMessageGroup(p_GroupTitle, p_SubReport.Errors));
            }

            if (p_SubReport.HasWarnings)
            {
                Warnings.Add(new ErrorReportMessageGroup(p_GroupTitle, p_SubReport.Warnings));
            }
        }

        /// <summary>
        /// The new report is empty and not linked to this one; it only contributes once passed to
        /// AppendAsGroup.
        /// </summary>
        public IErrorReport CreateSubReport()
        {
            return new ErrorReport();
        }

        #endregion
    }
}
