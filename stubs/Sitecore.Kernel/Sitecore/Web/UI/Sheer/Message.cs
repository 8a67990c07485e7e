// Stand-in for the host's Sitecore.Web.UI.Sheer.Message: a message sent to a shell control, e.g. "event:change".
namespace Sitecore.Web.UI.Sheer
{
    public class Message
    {
        public Message(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public object Sender { get; set; }

        public System.Collections.Specialized.NameValueCollection Arguments { get; } = new System.Collections.Specialized.NameValueCollection();

        public string this[string key] { get { return Arguments[key]; } set { Arguments[key] = value; } }
    }
}
