/*
 * Carries the data source dialog's result handle and the affected data source item into the
 * saveDatasource pipeline.
 */
using System;
using Aldevel.Framework.Items;
using Sitecore.Shell.Framework.Commands;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Commands.EditCurrentRendering
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SaveDataSourceArgs : ClientPipelineArgs
  {
    public string ResultHandle { get; set; }
    public IItem DataSource { get; set; }
  }
}
