/*
 * Builds a queue URI string from a base URI, a username and a password.
 */
namespace Aldevel.Framework.Configuration
{
    public interface IQueueUriFactory
    {
        string CreateQueueUri(string p_QueueUri, string p_Username, string p_Password);
    }
}
