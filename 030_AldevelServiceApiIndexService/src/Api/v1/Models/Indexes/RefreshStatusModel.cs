using Aldevel.Framework.Jobs;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Indexes
{
    /// <summary>
    /// Represents the model of a refresh status request's result.
    /// </summary>
    public class RefreshStatusModel
    {
        /// <summary>Indicates the state of the associated job.</summary>
        [PossibleValuesSwagger("Initializing")]
        [PossibleValuesSwagger("Queued")]
        [PossibleValuesSwagger("Running")]
        [PossibleValuesSwagger("Finished")]
        [PossibleValuesSwagger("Unknown")]
        public string RefreshState { get; internal set; }

        /// <summary>
        /// Stores the enum name as text. The possible values listed for Swagger assume JobState
        /// member names match them.
        /// </summary>
        public RefreshStatusModel (JobState p_RefreshState)
        {
            // ToString yields the member name, or a number for a value that is not defined in
            // JobState.
            RefreshState = p_RefreshState.ToString();
        }
    }
}
