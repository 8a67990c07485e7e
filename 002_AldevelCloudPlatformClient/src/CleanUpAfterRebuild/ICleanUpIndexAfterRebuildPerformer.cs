/*
 * Declares clean-up of one source after a rebuild. It is given the rebuild date, a user for
 * queries, a client and a thread pool for deletions, and the documents to keep.
 */
using System;
using System.Collections.Generic;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.CleanUpAfterRebuild
{
  public interface ICleanUpIndexAfterRebuildPerformer
  {
    void ExecuteCleanUp(string p_SourceName, DateTime p_LastRebuildDate, string p_Username, ICloudPlatformClient p_CloudPlatformClient, IManagedThreadPool p_ManagedThreadPool, 
      HashSet<string> p_IndexedDocuments);
  }
}
