/*
 * Builds the path of the XML documentation file that sits next to an assembly and checks that the
 * file exists before returning it. The folder comes from the assembly's code base URI and the file
 * name from the assembly name plus ".xml". The existence check goes through a file-info factory,
 * which the public constructor sets to the real one and the internal constructor takes as a
 * parameter.
 */
using System;
using System.IO;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.Framework.Swagger.Retrievers
{
    public class DocumentationPathRetriever : IDocumentationPathRetriever
    {
        private const string XML_EXTENSION = ".xml";
        private readonly IFileInfoFactory m_FileInfoFactory;

        public DocumentationPathRetriever()
            : this(new FileInfoFactory())
        {
            
        }

        internal DocumentationPathRetriever(IFileInfoFactory p_FileInfoFactory)
        {
            Precondition.NotNull(p_FileInfoFactory, () => p_FileInfoFactory);

            m_FileInfoFactory = p_FileInfoFactory;
        }

        public string Retrieve(IAssembly p_Assembly)
        {
            Precondition.NotNull(p_Assembly, () => p_Assembly);

            // GetDirectoryName returns null for a root path, and the empty fallback then leaves
            // only the bare file name.
            var assemblyPath = Path.GetDirectoryName(new Uri(p_Assembly.CodeBase).LocalPath) ?? "";

            var documentationFileName = p_Assembly.GetName().Name + XML_EXTENSION;
            var documentationFilePath = Path.Combine(assemblyPath, documentationFileName);

            // Throws FileNotFoundException rather than returning a path that does not exist.
            ValidateDocumentationFilePath(documentationFilePath);

            return Path.Combine(assemblyPath, documentationFileName);
        }

        private void ValidateDocumentationFilePath(string p_DocumentationFilePath)
        {
            if(!m_FileInfoFactory.GetFileInfo(p_DocumentationFilePath).Exists)
                throw new FileNotFoundException(string.Format("The documentation file, \"{0}\", was not found.", p_DocumentationFilePath));
        }
    }
}
