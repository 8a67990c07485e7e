/*
 * Adds an admin module initialization step to index communication that must also be disposable.
 */
using System;
using Aldevel.AbstractLayer.Communication.Index;

namespace Aldevel.CloudPlatformClient.Communication
{
  public interface ICloudPlatformCommunication : IIndexCommunication, IDisposable
  {
    void InitializeAdminModule();
  }
}
