/*
 * A user identity made of a name, a provider and a type. ToString gives the semicolon-joined text
 * used in token cache keys, and ToRestUserID copies the identity into the JSON request shape.
 */
namespace Aldevel.Search.Api.Proxy
{
    public class UserID
    {
        public string Name { get; set; }
        public string Provider { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return Name + ";" + Provider + ";" + Type;
        }

        public RestUserID ToRestUserID()
        {
            return new RestUserID
            {
                name = Name,
                provider = Provider,
                type = Type
            };
        }
    }
}
