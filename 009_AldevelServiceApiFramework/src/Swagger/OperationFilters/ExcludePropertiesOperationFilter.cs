/*
 * Operation filter that removes from an operation the parameters whose action parameter carries
 * ExcludeFromSwaggerAttribute. It matches the API description's parameter names to the operation's
 * parameters.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;
using Aldevel.Framework.Utils;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.OperationFilters
{
    public class ExcludePropertiesOperationFilter : IOperationFilter
    {
        #region IOperationFilter

        public void Apply(Operation p_Operation, SchemaRegistry p_SchemaRegistry, ApiDescription p_ApiDescription)
        {
            Precondition.NotNull(p_Operation, () => p_Operation);
            Precondition.NotNull(p_SchemaRegistry, () => p_SchemaRegistry);
            Precondition.NotNull(p_ApiDescription, () => p_ApiDescription);

            var toRemove = p_ApiDescription.ParameterDescriptions
                .Where(descriptor => descriptor.ParameterDescriptor.GetCustomAttributes<ExcludeFromSwaggerAttribute>().Count > 0)
                .Select(descriptor => descriptor.Name);

            foreach (var parameterName in toRemove)
            {
                // Names are compared ignoring case, and only the first match is removed. A name
                // with no matching operation parameter is ignored.
                Parameter parameter = p_Operation.parameters.FirstOrDefault(parameterItem => parameterItem.name.EqualsIgnoreCase(parameterName));
                if (parameter != null)
                {
                    // Removing inside the loop works because toRemove enumerates the API
                    // description's parameters, not this list.
                    p_Operation.parameters.Remove(parameter);
                }
            }
        }
        #endregion
    }
}
