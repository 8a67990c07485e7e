/*
 * Immutable result of SwaggerVersionMapper: Name is the version segment such as "v3" or "beta",
 * and Title is the display title; both must be non-empty.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Swagger.Models
{
    public class SwaggerVersion
    {
        public string Name { get; private set; }
        public string Title { get; private set; }

        public SwaggerVersion(string p_Name, string p_Title)
        {
            Precondition.NotEmpty(p_Name, () => p_Name);
            Precondition.NotEmpty(p_Title, () => p_Title);

            this.Name = p_Name;
            this.Title = p_Title;
        }
    }
}
