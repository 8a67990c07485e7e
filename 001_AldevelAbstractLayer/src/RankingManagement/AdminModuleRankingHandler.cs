/*
 * Synchronizes the admin service's ranking ignored-field list with a list of Sitecore field names.
 * Under a static lock, UpdateRanking reads the stored semicolon-separated list. RemoveUnusedFields
 * then drops pattern-matching entries that are no longer configured, and AddFields appends
 * translated configured fields that are missing. The joined list is written back only if either
 * step changed it. Names are translated before comparing, and comparisons use EqualsIgnoreCase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.AbstractLayer.RankingManagement {
  public class AdminModuleRankingHandler : IAdminModuleRankingHandler {
    /// <summary>
    /// The pattern is unanchored, so IsMatch succeeds when this shape appears anywhere in an entry.
    /// The hashed source name is appended to it before use.
    /// </summary>
    private const  string ALDEVEL_FIELD_NAME_PATTERN      = @"@f[a-zA-Z0-9]+";
    private const  string RANKING_IGNORED_FIELDS_SEPARATOR = ";";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private static readonly object s_AdminServiceLock = new object();

    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly IFieldNameTranslator m_FieldNameTranslator;

    public AdminModuleRankingHandler(IAdminServiceClient p_AdminServiceClient, IFieldNameTranslator p_FieldNameTranslator) {
      Precondition.NotNull(p_AdminServiceClient, () => () => p_AdminServiceClient);
      Precondition.NotNull(p_FieldNameTranslator, () => () => p_FieldNameTranslator);

      m_AdminServiceClient   = p_AdminServiceClient;
      m_FieldNameTranslator  = p_FieldNameTranslator;
    }

    public void UpdateRanking(IList<string> p_RankingIgnoredFields) {
      s_Logger.TraceEntering(nameof(UpdateRanking));
      Precondition.NotNull(p_RankingIgnoredFields, () => () => p_RankingIgnoredFields);

      bool l_RankingNeedsUpdate = false;
      lock(s_AdminServiceLock) {
        RankingConfig l_RankingConfig           = m_AdminServiceClient.GetRanking();
        // Empty segments are dropped, so a stored value such as a;;b yields [a, b], and an empty
        // string yields an empty list.
        List<string>  l_CurrentIgnoredFieldList = l_RankingConfig.RankingIgnoredFields.Split(RANKING_IGNORED_FIELDS_SEPARATOR.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
        // Removal runs before adding, and both always run; the flag records whether either one
        // edited the list in place.
        l_RankingNeedsUpdate |= RemoveUnusedFields(p_RankingIgnoredFields, l_CurrentIgnoredFieldList);
        l_RankingNeedsUpdate |= AddFields(p_RankingIgnoredFields, l_CurrentIgnoredFieldList);
        if(l_RankingNeedsUpdate) {
          s_Logger.Debug("Ranking needs to be updated, ranking ignored fields have been modified.");
          // The list is rejoined with the same separator, so a stored a;;b is written back as a;b
          // once any change occurs.
          l_RankingConfig.RankingIgnoredFields = string.Join(RANKING_IGNORED_FIELDS_SEPARATOR, l_CurrentIgnoredFieldList);
          m_AdminServiceClient.UpdateRanking(l_RankingConfig);
        }
      }

      s_Logger.TraceExiting(nameof(UpdateRanking));
    }

    private bool AddFields(IEnumerable<string> p_FieldsFromConfiguration, IList<string> p_FieldsFromAdminService) {
      bool l_RankingNeedsUpdate = false;

      foreach(string l_SitecoreField in p_FieldsFromConfiguration) {
        string l_TranslatedSitecoreField = m_FieldNameTranslator.TranslateToAldevelFormat(l_SitecoreField, true);
        // Each addition goes into the list that later checks scan, so a field repeated in the
        // configuration is added only once.
        if(FieldIsNotInAdminServiceConfig(p_FieldsFromAdminService, l_TranslatedSitecoreField)) {
          p_FieldsFromAdminService.Add(l_TranslatedSitecoreField);
          l_RankingNeedsUpdate = true;
        }
      }

      return l_RankingNeedsUpdate;
    }

    private bool FieldIsNotInAdminServiceConfig(IList<string> p_AdminServiceFields, string p_TranslatedSitecoreFieldName) {
      return !p_AdminServiceFields.Any(field => field.EqualsIgnoreCase(p_TranslatedSitecoreFieldName));
    }

    private bool RemoveUnusedFields(IList<string> p_FieldsFromConfiguration, IList<string> p_FieldsFromAdminService) {
      bool l_RankingNeedsUpdate = false;
      // Only entries matching the field pattern followed by this source's hashed name can be
      // removed; all other stored entries are kept.
      Regex l_AldevelFieldRegex   = new Regex(ALDEVEL_FIELD_NAME_PATTERN + m_FieldNameTranslator.IndexNamesBuilder.BuildHashedSourceName());

      List<string> l_FieldsToRemove = new List<string>();
      // Candidates are gathered first and removed after the loop, because removing from a List
      // while iterating it with foreach throws InvalidOperationException.
      foreach(string l_AdminServiceField in p_FieldsFromAdminService) {
        string l_TranslatedAdminServiceField = m_FieldNameTranslator.TranslateToSitecoreFormat(l_AdminServiceField);
        // An entry is dropped when it matches the pattern and its Sitecore-format translation is
        // absent from the configured names.
        if(l_AldevelFieldRegex.IsMatch(l_AdminServiceField) && FieldIsNotInSitecoreConfig(p_FieldsFromConfiguration, l_TranslatedAdminServiceField)) {
          l_FieldsToRemove.Add(l_AdminServiceField);
          l_RankingNeedsUpdate = true;
        }
      }
      if(l_FieldsToRemove.Any()) {
        l_FieldsToRemove.ForEach(field => p_FieldsFromAdminService.Remove(field));
      }
      return l_RankingNeedsUpdate;
    }

    private bool FieldIsNotInSitecoreConfig(IList<string> p_FieldsFromSitecore, string p_TranslatedAdminServiceFieldName) {
      return !p_FieldsFromSitecore.Any(field => field.EqualsIgnoreCase(p_TranslatedAdminServiceFieldName));
    }
  }
}
