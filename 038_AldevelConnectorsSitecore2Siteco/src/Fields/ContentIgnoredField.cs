using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    /// <summary>
    /// Marks a field the caller chose not to index; it carries no value.
    /// </summary>
    [Serializable]
    public class ContentIgnoredField : ContentField
    {
    }
}
