/*
 * Operation filter that adds two optional string header parameters, x-scUsername and x-scPassword,
 * to every operation it is applied to, so the documentation and UI offer fields for them.
 */
using System.Collections.Generic;
using System.Web.Http.Description;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Swagger.Providers;
using Aldevel.Service.Api.Framework.Version;
using Swashbuckle.Swagger;


namespace Aldevel.Service.Api.Framework.Swagger.OperationFilters
{
    public class AddCredentialsHeadersParameters : IOperationFilter
    {
        public void Apply(Operation p_Operation, SchemaRegistry p_SchemaRegistry, ApiDescription p_ApiDescription)
        {
            // A null operation is skipped instead of failing, unlike the filters that check their
            // arguments with Precondition.
            if (p_Operation == null)
            {
                return;
            }
            // default to empty list if parameters is null
            if (p_Operation.parameters == null)
            {
                p_Operation.parameters = new List<Parameter>();
            }
            AddHeaderParameter(p_Operation, "x-scUsername");
            AddHeaderParameter(p_Operation, "x-scPassword");
        }

        private void AddHeaderParameter(Operation p_Operation, string p_HeaderName)
        {
            IList<Parameter> parameters = p_Operation.parameters;
            // The parameter is appended without checking for an existing one of the same name, so
            // each call adds it again.
            parameters.Add(new Parameter
            {
                name = p_HeaderName,
                @in = "header",
                type = "string",
                required = false
            });
        }
    }
}
