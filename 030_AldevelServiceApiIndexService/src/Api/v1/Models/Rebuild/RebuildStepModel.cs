using System;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Rebuild
{
    /// <summary>
    /// The model that represents a basic job
    /// </summary>
    public class RebuildStepModel
    {
        /// <summary>The friendly name of the job</summary>
        public string Name { get; set; }

        /// <summary>The state of the job</summary>
        public string Status { get; set; }

        /// <summary>Technical informations about this job</summary>
        public string Message { get; set; }

        /// <summary>The last time the job message has been updated.</summary>
        public DateTime? LastUpdated { get; set; }

        /// <summary>The last time this job has been queued</summary>
        public DateTime? StartedTime { get; set; }
    }
}
