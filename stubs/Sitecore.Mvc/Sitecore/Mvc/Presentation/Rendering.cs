// Stand-in for the host's Sitecore.Mvc.Presentation.Rendering: a rendering being rendered on a page, its item, data source and parameters.
using System;
using Sitecore.Data.Items;

namespace Sitecore.Mvc.Presentation
{
    public class Rendering
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public Guid UniqueId { get; set; } = Guid.NewGuid();

        public Item Item { get; set; }

        public RenderingProperties Properties { get; } = new RenderingProperties();

        public string DataSource
        {
            get { return Properties["DataSource"]; }
            set { Properties["DataSource"] = value; }
        }

        public RenderingParameters Parameters => new RenderingParameters(Properties["Parameters"]);
    }
}
