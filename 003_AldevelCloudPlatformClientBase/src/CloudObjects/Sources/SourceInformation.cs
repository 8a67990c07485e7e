/*
 * Carries a source's document count in the "numberOfDocuments" entry of the base cloud object,
 * read with a default argument of 0 and either set directly or taken from a dictionary passed to
 * the second constructor.
 */
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Sources
{
  public class SourceInformation : AbstractCloudObject
  {
    #region property names

    public const string SOURCE_NUMBER_OF_DOCUMENTS_PARAMETER_NAME = "numberOfDocuments";

    #endregion property names

    public int NumberOfDocuments
    {
      get { return GetProperty(SOURCE_NUMBER_OF_DOCUMENTS_PARAMETER_NAME, 0); }
      set { SetProperty(SOURCE_NUMBER_OF_DOCUMENTS_PARAMETER_NAME, value); }
    }

    public SourceInformation()
    {
    }

    public SourceInformation(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }
  }
}
