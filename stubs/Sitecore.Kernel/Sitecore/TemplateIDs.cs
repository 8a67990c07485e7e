// Stand-in for the host's Sitecore.TemplateIDs: the templates the stand-in's data model knows (template, section, field, folder).
using Sitecore.Data;

namespace Sitecore
{
    public static class TemplateIDs
    {
        /// <summary>The template of branch templates (no branches exist in the example data).</summary>
        public static readonly ID BranchTemplate = new ID("{A1DE0000-0000-0000-0000-0000000000B1}");

        /// <summary>The template of branch template folders.</summary>
        public static readonly ID BranchTemplateFolder = new ID("{A1DE0000-0000-0000-0000-0000000000B2}");

        /// <summary>The template of template items (as the plug-in's excluded-template filter names it).</summary>
        public static readonly ID Template = new ID("{AB86861A-6030-46C5-B394-E8F99E8B87DB}");

        /// <summary>The template of template folders (as the plug-in's excluded-template filter names it).</summary>
        public static readonly ID TemplateFolder = new ID("{A87A00B1-E6DB-45AB-8B54-636FEC3B5523}");

        /// <summary>The template of template field items (as the plug-in's field query names it).</summary>
        public static readonly ID TemplateField = new ID("{455A3E98-A627-4B40-8035-E683A0331AC7}");

        public static readonly ID TemplateSection = new ID("{18B7DA95-1259-41FA-8F1F-5DCFC8975437}");

        public static readonly ID Folder = new ID("{E1FAD1A4-FCDC-49DE-A1F4-BB52F096D1E3}");

        public static readonly ID StandardTemplate = new ID("{F62DCCBE-497F-4C44-AF85-10C932F20FAA}");
    }
}
