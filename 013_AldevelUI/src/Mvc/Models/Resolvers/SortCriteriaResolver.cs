/*
 * Builds a criteria string from a sort model's default type, direction and field, and checks that
 * the settings are complete. The private properties read the model on every access, so both public
 * methods see its current values.
 */
#pragma warning disable 1591

using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SortCriteriaResolver : ISortCriteriaResolver
  {
    private readonly ILocalizedStringFetcher m_Labels;
    private readonly IBaseSortModel m_BaseSortModel;


    private string Type
    {
      get { return m_BaseSortModel.DefaultSortType; }
    }

    private string Direction
    {
      get { return m_BaseSortModel.DefaultSortDirection; }
    }

    private string Field
    {
      get { return m_BaseSortModel.DefaultSortField; }
    }

    public SortCriteriaResolver(IBaseSortModel p_BaseSortModel, ILocalizedStringFetcher p_LocalizedStringFetcher)
    {
      Precondition.NotNull(p_BaseSortModel, () => p_BaseSortModel);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

      m_BaseSortModel = p_BaseSortModel;
      m_Labels = p_LocalizedStringFetcher;
    }

    /// <summary>
    /// An empty type falls back to the relevancy type name. Only the date and field types get the
    /// direction appended after a space: type "Date" with direction "Ascending" gives "Date
    /// Ascending". The field name is never added to the string.
    /// </summary>
    public string BuildSortCriteria()
    {
      string criteria = Type;

      if (string.IsNullOrEmpty(criteria))
      {
        criteria = SortType.Relevancy.ToString();
      }

      if (string.Equals(criteria, SortType.Date.ToString()) || string.Equals(criteria, SortType.Field.ToString()))
      {
        criteria += " " + Direction;
      }

      return criteria;
    }

    /// <summary>
    /// A date type needs a direction, and a field type needs both a direction and a field. Each
    /// missing value adds its own error, so a field type with neither produces two errors. Any
    /// other type, or an empty one, adds nothing.
    /// </summary>
    public void ValidateSort(ErrorReport p_Report)
    {
      if (string.Equals(Type, SortType.Date.ToString()) && string.IsNullOrEmpty(Direction))
      {
        p_Report.AddError(m_Labels["The specified default sort type requires the selection of a sort direction."]);
      }

      if (string.Equals(Type, SortType.Field.ToString()))
      {
        if (string.IsNullOrEmpty(Direction))
        {
          p_Report.AddError(m_Labels["The specified default sort type requires the selection of a sort direction."]);
        }

        if (string.IsNullOrEmpty(Field))
        {
          p_Report.AddError(m_Labels["The specified default sort type requires the selection of a sort field."]);
        }
      }
    }
  }
}
