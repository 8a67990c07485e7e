/*
 * Holds how long the fields-limit and documents-limit summaries stay cached, as read from
 * configuration XML.
 */
using System;

namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  internal class IndexServiceConfigurationValues
  {
    public TimeSpan FieldsLimitSummaryCacheExpiration { get; internal set; }
    public TimeSpan DocumentsLimitSummaryCacheExpiration { get; internal set; }
  }
}
