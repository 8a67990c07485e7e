/*
 * Query filter properties that are also readable and writable models: the filter rules, which are
 * read-only here, and settable switches for excluding bucket and media folders.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.Scopes
{
  public interface IQueryFilterProperties : IModelProperties, IReadableModel, IWritableModel
  {
    #region Properties

    IEnumerable<AldevelRule<RuleContext>> FilterRules { get; }
    bool ExcludeBucketFolders { get; set; }
    bool ExcludeMediaFolders { get; set; }

    #endregion Properties
  }
}
