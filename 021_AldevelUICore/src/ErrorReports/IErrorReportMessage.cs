namespace Aldevel.UI.Core.ErrorReports
{
    /// <summary>
    /// Defines a message in an error report. Can be a warning or an error.
    /// </summary>
    public interface IErrorReportMessage
    {
        /// <summary>
        /// Gets the message text.
        /// </summary>
        /// <value>The message text.</value>
        string Text { get; }
    }
}
