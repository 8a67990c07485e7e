/*
 * Holds the JSON body of a search token request, the user identities and a validity period, and
 * writes itself to a stream with DataContractJsonSerializer.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Aldevel.Search.Api.Proxy
{
    [DataContract]
    public class RestSearchTokenRequest
    {
        [DataMember]
        public RestUserID[] userIds { get; set; }
        [DataMember]
        public Int32 validFor { get; set; }

        public void WriteToStream(Stream stream)
        {
            var jsonSerializer = new DataContractJsonSerializer(typeof(RestSearchTokenRequest));
            jsonSerializer.WriteObject(stream, this);
        }
    }
}
