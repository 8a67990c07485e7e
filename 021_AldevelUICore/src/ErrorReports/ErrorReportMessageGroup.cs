/*
 * A titled report message that nests other messages. The given sequence is copied into a new list
 * at construction, so later changes to the source do not show up in Messages.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.ErrorReports
{
    public class ErrorReportMessageGroup : IErrorReportMessageGroup
    {
        public string Text { get; private set; }
        public IList<IErrorReportMessage> Messages { get; private set; }

        public ErrorReportMessageGroup(string p_GroupTitle, IEnumerable<IErrorReportMessage> p_GroupMessages)
        {
            Precondition.NotEmpty(p_GroupTitle, () => p_GroupTitle);
            Precondition.NotNull(p_GroupMessages, () => p_GroupMessages);

            Text = p_GroupTitle;
            Messages = new List<IErrorReportMessage>(p_GroupMessages);
        }
    }
}
