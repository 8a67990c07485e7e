/*
 * Decides whether a template, given by ID in a given database, is excluded.
 */
using Aldevel.Framework.Databases;

namespace Aldevel.Framework.Templates
{
  public interface IAldevelExcludedTemplateFilter
  {
    bool IsTemplateExcluded(IDatabaseWrapper p_DatabaseWrapper, string p_TemplateId);
  }
}
