// Stand-in for Swashbuckle's Swashbuckle.Swagger.Schema: the JSON schema of a type or of a reference to a definition.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Swashbuckle.Swagger
{
    public class Schema
    {
        [JsonProperty("$ref")]
        public string @ref;
        public string type;
        public string format;
        public string description;
        public object example;
        public IList<object> @enum;
        public Schema items;
        public IDictionary<string, Schema> properties;
    }
}
