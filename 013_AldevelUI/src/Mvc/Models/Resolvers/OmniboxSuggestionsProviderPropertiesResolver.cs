using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  /// <summary>
  /// Resolver of omnibox suggestions provider properties.
  /// </summary>
  /// <obsolete>This class will be removed in version 5 of Aldevel for Sitecore.</obsolete>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class OmniboxSuggestionsProviderPropertiesResolver : IOmniboxSuggestionsProviderPropertiesResolver
  {
    #region Fields

    /// <summary>
    /// Default row ordering index of the <see cref="OmniboxSuggestionsProvider">OmniboxSuggestionsProvider</see> component.
    /// </summary>
    public const int DEFAULT_ROW_ORDERING_INDEX = 51;

    private readonly IRenderingInheritanceResolver m_RenderingInheritanceResolver;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="OmniboxSuggestionsProviderPropertiesResolver"/> class.
    /// </summary>
    /// <param name="p_RenderingInheritanceResolver">The rendering inheritance resolver.</param>
    public OmniboxSuggestionsProviderPropertiesResolver(
      IRenderingInheritanceResolver p_RenderingInheritanceResolver)
    {
      Precondition.NotNull(p_RenderingInheritanceResolver, () => p_RenderingInheritanceResolver);
      
      m_RenderingInheritanceResolver = p_RenderingInheritanceResolver;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Computes the omnibox data row ordering index.
    /// The index depends on the ordering of the omnibox suggestions providers on the page, in order to determine
    /// which one is to take precedence over the other when they provide the same suggestions.<br/>
    /// Example : if we have two OSP on a page, the first one will have index 52, the second one 51, and the third one (all others)
    /// will have default index 51.
    /// </summary>
    /// <param name="p_Renderings">The renderings.</param>
    /// <param name="p_CurrentOmniboxSuggestionsProviderUniqueId">The current omnibox suggestions provider unique id.</param>
    /// <returns>The computed omnibox data row ordering index for the current omnibox suggestions provider.</returns>
    public int ComputeOmniboxDataRowOrderingIndex(IEnumerable<IRenderingReference> p_Renderings, string p_CurrentOmniboxSuggestionsProviderUniqueId)
    {
      s_Logger.TraceEntering("ComputeOmniboxDataRowOrderingIndex");

      Precondition.NotNull(p_Renderings, () => p_Renderings);
      Precondition.NotEmpty(p_CurrentOmniboxSuggestionsProviderUniqueId, () => p_CurrentOmniboxSuggestionsProviderUniqueId);

      // The default is returned when default ordering applies, when the provider is not found, or
      // when anything throws.
      int index = DEFAULT_ROW_ORDERING_INDEX;

      try
      {
        bool useDefaultIndexOption = true;
        IRenderingSettings aldevelSearchRenderingSettings = GetAssociatedSearchComponentSettings(p_Renderings, p_CurrentOmniboxSuggestionsProviderUniqueId);

        if (aldevelSearchRenderingSettings != null)
        {
          // Optimization : only need to check for existence of the parameter on that specific component...
          useDefaultIndexOption = IsUsingDefaultOrderingOption(aldevelSearchRenderingSettings);
        }

        // Custom ordering applies only when the parent search component explicitly sets the
        // ordering parameter to false.
        if (!useDefaultIndexOption)
        {
          int omniboxSuggestionsProvidersCount = GetOmniboxSuggestionsProvidersCount(p_Renderings);
          int omniboxSuggestionsProviderPosition = GetCurrentOmniboxSuggestionsProviderPosition(p_Renderings, p_CurrentOmniboxSuggestionsProviderUniqueId);

          if (omniboxSuggestionsProviderPosition >= 0)
          {
            // Earlier providers get higher indexes. With 3 providers, position 0 gives 51 + 2 = 53
            // and position 2 gives 51. The position is counted among the suggestions providers only.
            index += omniboxSuggestionsProvidersCount - omniboxSuggestionsProviderPosition - 1;
          }
        }
      }
      catch (Exception e)
      {
        // Errors are swallowed so that rendering continues with the default index.
        s_Logger.Debug("An error occured while trying to determine the component's data row index. Default value will be returned.", e);
      }

      s_Logger.TraceExiting("ComputeOmniboxDataRowOrderingIndex");

      return index;
    }

    private IRenderingSettings GetAssociatedSearchComponentSettings(IEnumerable<IRenderingReference> p_Renderings, string p_CurrentOmniboxSuggestionsProviderUniqueId)
    {
      IRenderingSettings aldevelSearchRenderingSettings = null;
      IRenderingReference currentRendering = GetCurrentRendering(p_Renderings, p_CurrentOmniboxSuggestionsProviderUniqueId);

      if (currentRendering != null)
      {
        // The search component is searched for in the placeholder enclosing the provider's
        // placeholder, for example "/main/search" for "/main/search/suggest".
        string parentPlaceholder = GetParentPlaceholder(currentRendering.Placeholder);

        // We only fetch the first one (if others exist).
        IRenderingReference parentRendering = p_Renderings.FirstOrDefault(rendering => parentPlaceholder.EqualsIgnoreCase(rendering.Placeholder) && m_RenderingInheritanceResolver.IsRenderingInheritedFromTemplate(
          rendering.RenderingId.Guid.ToString(),
          "{294075E4-CB2C-4E5F-A646-416FC078581F}"));

        if (parentRendering != null)
        {
          aldevelSearchRenderingSettings = parentRendering.Settings;
        }
        else
        {
          s_Logger.Debug("Could not find current rendering's parent.");
        }
      }
      else
      {
        s_Logger.Debug("Could not find current rendering.");
      }

      return aldevelSearchRenderingSettings;
    }

    private int GetCurrentOmniboxSuggestionsProviderPosition(IEnumerable<IRenderingReference> p_Renderings, string p_CurrentOmniboxSuggestionsProviderUniqueId)
    {
      // Returns -1 when no rendering matches, and the caller then keeps the default.
      return p_Renderings.Where(rendering => m_RenderingInheritanceResolver.IsRenderingInheritedFromTemplate(rendering.RenderingId.Guid.ToString(), "{663EE172-2600-421A-B484-F1CCC77AC3BC}")).ToList().FindIndex(rendering => IsCurrentRendering(rendering, p_CurrentOmniboxSuggestionsProviderUniqueId));
    }

    private IRenderingReference GetCurrentRendering(IEnumerable<IRenderingReference> p_Renderings, string p_CurrentOmniboxSuggestionsProviderUniqueId)
    {
      return p_Renderings.FirstOrDefault(rendering => IsCurrentRendering(rendering, p_CurrentOmniboxSuggestionsProviderUniqueId));
    }

    private int GetOmniboxSuggestionsProvidersCount(IEnumerable<IRenderingReference> p_Renderings)
    {
      return p_Renderings.Count(rendering => m_RenderingInheritanceResolver.IsRenderingInheritedFromTemplate(rendering.RenderingId.Guid.ToString(), "{663EE172-2600-421A-B484-F1CCC77AC3BC}"));
    }

    private bool IsUsingDefaultOrderingOption(IRenderingSettings p_AldevelSearchRenderingSettings)
    {
      bool isUsingDefaultOption = true;

      // The parameter is read only when present. When it is absent, default ordering is kept.
      if (p_AldevelSearchRenderingSettings.Parameters.Contains("KeepOmniboxSuggestionsProvidersDefaultOrdering"))
      {
        var parametersHelper = new ParametersHelper(p_AldevelSearchRenderingSettings.Parameters);
        isUsingDefaultOption = parametersHelper.GetBoolParam("KeepOmniboxSuggestionsProvidersDefaultOrdering");
      }

      return isUsingDefaultOption;
    }

    private string GetParentPlaceholder(string p_Placeholder)
    {
      char pathSeparator = Sitecore.IO.FileUtil.GetPathSeparator(p_Placeholder);

      // Remove last / (if exists)
      return Sitecore.StringUtil.GetLongestPrefix(p_Placeholder.RemoveAtEnd(pathSeparator.ToString(System.Globalization.CultureInfo.InvariantCulture)), pathSeparator);
    }

    private bool IsCurrentRendering(IRenderingReference p_Rendering, string p_CurrentOmniboxSuggestionsProviderUniqueId)
    {
      bool isCurrentRendering = false;

      if (m_RenderingInheritanceResolver.IsRenderingInheritedFromTemplate(p_Rendering.RenderingId.Guid.ToString(), "{663EE172-2600-421A-B484-F1CCC77AC3BC}"))
      {
        var paramersHelper = new ParametersHelper(p_Rendering.Settings.Parameters);
        // The unique id is compared ignoring case.
        isCurrentRendering = p_CurrentOmniboxSuggestionsProviderUniqueId.EqualsIgnoreCase(paramersHelper.GetStringParam("OmniboxResultListUniqueId"));
      }

      return isCurrentRendering;
    }

    #endregion
  }
}
