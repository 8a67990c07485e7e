/*
 * Operation filter that turns each action parameter marked FromHeaderAttribute into a header
 * parameter in the Swagger operation. The parameter is named after the attribute's Name instead of
 * the C# parameter name.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Framework.Utils;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.OperationFilters
{
    public class FromHeaderAttributeOperationFilter : IOperationFilter
    {
        #region IOperationFilter

        public void Apply(Operation p_Operation, SchemaRegistry p_SchemaRegistry, ApiDescription p_ApiDescription)
        {
            Precondition.NotNull(p_Operation, () => p_Operation);
            Precondition.NotNull(p_SchemaRegistry, () => p_SchemaRegistry);
            Precondition.NotNull(p_ApiDescription, () => p_ApiDescription);


            var fromHeaderParameters = p_ApiDescription.ActionDescriptor.GetParameters().Where(parameter => parameter.GetCustomAttributes<FromHeaderAttribute>().Any());
            foreach (var fromHeaderParameter in fromHeaderParameters)
            {
                // Single throws unless exactly one operation parameter matches the name, ignoring
                // case. The attribute must also appear exactly once on the parameter.
                Parameter parameter = p_Operation.parameters.Single(parameterItem => parameterItem.name.EqualsIgnoreCase(fromHeaderParameter.ParameterName));
                // For example, a parameter apiKey whose attribute Name is x-api-key is documented
                // as header x-api-key.
                parameter.name = fromHeaderParameter.GetCustomAttributes<FromHeaderAttribute>().Single().Name;
                parameter.@in = "header";
            }
        }
        #endregion
    }
}
