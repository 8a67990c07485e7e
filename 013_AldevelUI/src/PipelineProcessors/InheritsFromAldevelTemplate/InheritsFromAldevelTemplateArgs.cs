using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Sitecore.Data;

namespace Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate
{
  /// <summary>Encapsulates all the argument objects for the <see cref="Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate.InheritsFromAldevelTemplateArgs"/> pipeline.</summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class InheritsFromAldevelTemplateArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "inheritsFromAldevelTemplate";

    #region Public Properties

    public override string PipelineName { get; protected set; }

    public override bool IsValid { get; set; }

    /// <summary>
    /// Gets the template IDs.
    /// </summary>
    /// <value>The aldevel template IDs.</value>
    public IList<ID> AldevelTemplateIDs { get; private set; }

    /// <summary>
    /// Gets the item.
    /// </summary>
    /// <value>The item that is checked against the Aldevel templates.</value>
    public IItem Item { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether [inherits from aldevel].
    /// </summary>
    /// <value><c>true</c> if [inherits from aldevel]; otherwise, <c>false</c>.</value>
    public bool InheritsFromAldevel { get; set; }

    #endregion Public Properties

    #region Constructors

    /// <summary>
    /// Starts valid, with an empty id list and InheritsFromAldevel false. Earlier steps fill the
    /// list, and later steps set the flag from it.
    /// </summary>
    public InheritsFromAldevelTemplateArgs(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => () => p_Item);

      PipelineName = PIPELINE_NAME;
      IsValid = true;

      Item = p_Item;
      // Always a fresh, empty list per args instance, so steps never share ids across calls.
      AldevelTemplateIDs = new List<ID>();
    }

    #endregion Constructors
  }
}
