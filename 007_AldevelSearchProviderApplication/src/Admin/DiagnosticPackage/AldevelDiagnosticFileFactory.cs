/*
 * Writes the diagnostic page to a file for the diagnostic package. After checking that the path is
 * non-empty and the site databases wrapper is present, it builds an AldevelDiagnosticPageInfo
 * around a published-status retriever for those databases. It then serializes that object into a
 * new file at the path and returns a wrapper pointing at the file just written.
 */
using System.IO;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Extensions;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
    public class AldevelDiagnosticFileFactory : IAldevelDiagnosticFileFactory
    {
        public IFileInfo CreateAldevelDiagnosticFileInfo(string p_Filename, ICurrentSiteDatabasesWrapper p_CurrentSiteDatabasesWrapper)
        {
            Precondition.NotEmpty(p_Filename, () => p_Filename);
            Precondition.NotNull(p_CurrentSiteDatabasesWrapper, () => p_CurrentSiteDatabasesWrapper);

            AldevelDiagnosticPageInfo result = new AldevelDiagnosticPageInfo(new AldevelItemPublishedStatusRetriever(p_CurrentSiteDatabasesWrapper));

            XMLSerializer serializer = new XMLSerializer();
            // Create truncates any older file at this path, so no trailing bytes remain
            // after the new XML.
            using (Stream o_Stream = new FileStream(p_Filename, FileMode.Create))
            {
                serializer.SerializeToStream(o_Stream, result);
                o_Stream.Close();
            }

            return new FileInfoWrapper(p_Filename);
        }
    }
}
