/*
 * Immutable pair of the API's base path, from which the Swagger routes are built, and the title
 * that prefixes each version's title; both must be non-empty.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Swagger.Models
{
    public class SwaggerBaseInfo
    {
        public string ApiBasePath { get; private set; }
        public string Title { get; private set; }

        public SwaggerBaseInfo(string p_ApiBasePath, string p_Title)
        {
            Precondition.NotEmpty(p_ApiBasePath, () => p_ApiBasePath);
            Precondition.NotEmpty(p_Title, () => p_Title);

            this.ApiBasePath = p_ApiBasePath;
            this.Title = p_Title;
        }
    }
}
