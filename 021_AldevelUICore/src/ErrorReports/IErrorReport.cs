using System.Collections.Generic;

namespace Aldevel.UI.Core.ErrorReports
{
    /// <summary>
    /// Defines an error report that contains warning and error messages.
    /// </summary>
    public interface IErrorReport
    {
        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        IList<IErrorReportMessage> Errors { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has error messages.
        /// </summary>
        /// <value><c>true</c> if this instance has error messages; otherwise, <c>false</c>.</value>
        bool HasErrors { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has warning messages.
        /// </summary>
        /// <value><c>true</c> if this instance has warning messages; otherwise, <c>false</c>.</value>
        bool HasWarnings { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid { get; }

        /// <summary>
        /// Gets the warning messages.
        /// </summary>
        /// <value>The warning messages.</value>
        IList<IErrorReportMessage> Warnings { get; }

        /// <summary>
        /// Adds a new error to the end of the list of error.
        /// </summary>
        /// <param name="p_Message">The error message.</param>
        void AddError(string p_Message);

        /// <summary>
        /// Adds a new warning to the end of the list of warnings.
        /// </summary>
        /// <param name="p_Message">The warning message.</param>
        void AddWarning(string p_Message);

        /// <summary>
        /// Appends a subreport of information to this report, along as a group title.
        /// </summary>
        /// <param name="p_GroupTitle">The group title.</param>
        /// <param name="p_SubReport">The subreport.</param>
        /// <exception cref="Common.Exceptions.Framework.Common.Exceptions.Framework.Exceptions.ArgumentNullException">If the <paramref name="p_SubReport"/> is null.</exception>
        /// <exception cref="Common.Exceptions.Framework.Common.Exceptions.Framework.Exceptions.ArgumentNullException">If the <paramref name="p_GroupTitle"/> is null.</exception>
        void AppendAsGroup(string p_GroupTitle, IErrorReport p_SubReport);

        /// <summary>
        /// Allows to create a new report of the same class. This can then by appended to the current report using the <see cref="AppendAsGroup(string p_GroupTitle, IErrorReport p_SubReport)"/> method.
        /// </summary>
        /// <returns>A new report for the same report.</returns>
        IErrorReport CreateSubReport();
    }
}
