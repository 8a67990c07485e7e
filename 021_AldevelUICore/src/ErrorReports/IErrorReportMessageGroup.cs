using System.Collections.Generic;

namespace Aldevel.UI.Core.ErrorReports
{
    /// <summary>
    /// Defines a message in an error report that is a group of messages
    /// </summary>
    public interface IErrorReportMessageGroup : IErrorReportMessage
    {
        /// <summary>
        /// Gets the messages that are part of the group.
        /// </summary>
        /// <value>The messages that are part of the group.</value>
        IList<IErrorReportMessage> Messages { get; }
    }
}
