/*
 * Phases of an index rebuild. The values are implicit and start at 0 in declaration order, so
 * inserting a member renumbers every member after it.
 */
namespace Aldevel.Framework.Rebuild
{
  internal enum RebuildPhase
  {
    SetupRequirements,
    SendingPermissions,
    SendingDocuments,
    DocumentsValidation,
    Undefined,
    InitializeCrawling,
    SyncPermissions,
    Crawling,
    WaitForDocumentSourceValidation,
    Cloud,
    GetRebuildStatus,
    SynchronizeIndexSecurityProvider,
    Warmup,
    SystemCheck
  }
}
