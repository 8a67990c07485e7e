// Stand-in for the host's Sitecore.Jobs.AsyncUI.IMessage: a message a background job sends to the user interface that started it.
namespace Sitecore.Jobs.AsyncUI
{
    public interface IMessage
    {
        void Execute();
    }
}
