// Stand-in for Swashbuckle's Swashbuckle.Swagger.Operation: one documented action.
using System.Collections.Generic;

namespace Swashbuckle.Swagger
{
    /// <summary>
    /// Swashbuckle's Operation also has description, consumes, produces, deprecated and security,
    /// which this stub lacks.
    /// </summary>
    public class Operation
    {
        public IList<string> tags;
        public string operationId;
        public string summary;
        public IList<Parameter> parameters;
        public IDictionary<string, Response> responses;
    }
}
