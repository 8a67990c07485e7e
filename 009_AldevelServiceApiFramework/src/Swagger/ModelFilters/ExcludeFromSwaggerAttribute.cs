/*
 * A marker with no data; the Swagger filters hide whatever method, property or parameter carries
 * it.
 */
using System;

namespace Aldevel.Service.Api.Framework.Swagger.ModelFilters
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter)]
    public class ExcludeFromSwaggerAttribute : Attribute
    {
    }
}
