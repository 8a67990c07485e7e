/*
 * Makes sure the admin service holds a named document types set, creating it through the client
 * given to the constructor when no set of that name is there yet.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Communication.CES
{
    public class AdminModuleDocumentTypesSetHandler : IAdminModuleDocumentTypesSetHandler
    {
        private readonly IAdminServiceClient m_AdminServiceClient;

        public AdminModuleDocumentTypesSetHandler(IAdminServiceClient p_AdminServiceClient)
        {
            Precondition.NotNull(p_AdminServiceClient, () => p_AdminServiceClient);

            m_AdminServiceClient = p_AdminServiceClient;
        }

        public void Update()
        {
            var documentTypesSets = m_AdminServiceClient.GetDocumentTypesSets();
            // The name match ignores case, so a set already saved under the same name in a
            // different letter case counts as existing, and no second one is added.
            var isDocumentTypesSetExisting = documentTypesSets.Any(documentTypesSet => documentTypesSet.Name.Equals("Sitecore Search Provider Document Types Set", System.StringComparison.OrdinalIgnoreCase));

            if (!isDocumentTypesSetExisting)
            {
                // The new set carries a single document type entry, named Images, with the
                // Blacklist action. A later Update finds this set by name and adds nothing.
                m_AdminServiceClient.AddDocumentTypesSet(new DocumentTypesSetsConfig
                {
                    Description = @"Document types set used for Sitecore sources.",
                    DocumentTypes = new List<DocumentTypeConfig> { new DocumentTypeConfig { Action = DocumentTypeAction.Blacklist, Name = "Images" } },
                    Name = "Sitecore Search Provider Document Types Set"
                });
            }
        }
    }
}
