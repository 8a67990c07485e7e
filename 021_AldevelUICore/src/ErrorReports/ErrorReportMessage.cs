/*
 * Holds the text of one report message, which must pass Precondition.NotEmpty and cannot change
 * after construction.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.ErrorReports
{
    public class ErrorReportMessage : IErrorReportMessage
    {
        public string Text { get; private set; }

        public ErrorReportMessage(string p_Text)
        {
            Precondition.NotEmpty(p_Text, () => p_Text);
            Text = p_Text;
        }
    }
}
