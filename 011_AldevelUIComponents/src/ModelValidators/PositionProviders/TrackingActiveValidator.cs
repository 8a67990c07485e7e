/*
 * Adds an error to the report whenever the tracker reports that it is not active. The
 * parameterless constructor takes the tracker from the static service fetcher, while the other
 * accepts any ITracker.
 */
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.ModelValidators.PositionProviders {
  public class TrackingActiveValidator : IComponentModelValidator {

    private readonly ITracker m_Tracker;

    public TrackingActiveValidator() : this(StaticComponentsServiceFetcher.GetService<ITracker>()) { }

    public TrackingActiveValidator(ITracker p_Tracker) {
      Precondition.NotNull(() => p_Tracker);
      m_Tracker = p_Tracker;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      // IsActive is read at each AddToReport call, not at construction.
      if (!m_Tracker.IsActive) {
        p_ErrorReport.AddError("Sitecore DMS tracking should be enabled to use this component.");
      }
    }

  }
}
