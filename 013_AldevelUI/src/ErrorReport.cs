/*
 * Collects validation messages in two lists, errors and warnings, and a report stays valid while
 * it has no error, whatever its warnings. Reports nest: AppendAsGroup copies a sub-report's errors
 * and warnings into this one under a titled group. The messages therefore form a tree of Message
 * leaves and MessageGroup nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.UI
{
  /// <summary>
  /// Errors and warnings gathered while validating a legacy component.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ErrorReport
  {
    public ErrorReport()
    {
      Errors = new List<Message>();
      Warnings = new List<Message>();
    }

    public IList<Message> Errors { get; private set; }

    public IList<Message> Warnings { get; private set; }

    public bool HasErrors => Errors.Any();

    public bool HasWarnings => Warnings.Any();

    public bool IsValid => !HasErrors;

    public void AddError(string p_Message)
    {
      Precondition.NotEmpty(p_Message, () => p_Message);
      Errors.Add(new Message(p_Message));
    }

    public void AddWarning(string p_Message)
    {
      Precondition.NotEmpty(p_Message, () => p_Message);
      Warnings.Add(new Message(p_Message));
    }

    /// <summary>
    /// An empty sub-report adds nothing. A sub-report with only warnings adds a group to Warnings
    /// alone, so IsValid stays true.
    /// </summary>
    public void AppendAsGroup(string p_GroupTitle, ErrorReport p_SubReport)
    {
      Precondition.NotEmpty(p_GroupTitle, () => p_GroupTitle);
      Precondition.NotNull(p_SubReport, () => p_SubReport);

      if (p_SubReport.HasErrors) {
        Errors.Add(new MessageGroup(p_GroupTitle, p_SubReport.Errors));
      }
      if (p_SubReport.HasWarnings) {
        Warnings.Add(new MessageGroup(p_GroupTitle, p_SubReport.Warnings));
      }
    }

    public class Message
    {
      public Message(string p_Text)
      {
        Text = p_Text;
      }

      public string Text { get; private set; }
    }

    public class MessageGroup : Message
    {
      public MessageGroup(string p_Text, IEnumerable<Message> p_GroupMessages) : base(p_Text)
      {
        // The messages are copied into a new list, so messages added to the sub-report later do
        // not reach the group.
        GroupMessages = new List<Message>(p_GroupMessages);
      }

      public IList<Message> GroupMessages { get; private set; }
    }
  }
}
