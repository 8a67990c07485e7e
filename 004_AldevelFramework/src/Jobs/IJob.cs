/*
 * A job's category and status, with messages added either as text or as an IMessage.
 */
using Sitecore.Jobs.AsyncUI;

namespace Aldevel.Framework.Jobs
{
  public interface IJob
  {
    string Category { get; }

    IJobStatus Status { get; }

    void AddMessage( string p_Message );

    void AddMessage( IMessage p_Message );
  }
}
