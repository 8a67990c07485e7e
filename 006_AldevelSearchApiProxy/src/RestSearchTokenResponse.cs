/*
 * JSON body of a search token reply; ReadFromStream deserializes the stream into it and maps the
 * token member by its field name.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Aldevel.Search.Api.Proxy
{
    [DataContract]
    public class RestSearchTokenResponse
    {
        [DataMember]
        public string token;

        public static RestSearchTokenResponse ReadFromStream(Stream stream)
        {
            return (RestSearchTokenResponse) new DataContractJsonSerializer(typeof (RestSearchTokenResponse)).ReadObject(stream);
        }
    }
}
