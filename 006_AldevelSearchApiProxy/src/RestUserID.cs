/*
 * JSON shape of one user identity in a token request, serialized under these lowercase field
 * names.
 */
using System.Runtime.Serialization;
using Aldevel.Framework.CNL;

namespace Aldevel.Search.Api.Proxy
{
    [DataContract]
    public class RestUserID
    {
        [DataMember]
        public string name;
        [DataMember]
        public string provider;
        [DataMember]
        public string type;
    }
}
