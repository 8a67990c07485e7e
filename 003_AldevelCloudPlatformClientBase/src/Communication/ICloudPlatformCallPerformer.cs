using System;

namespace Aldevel.CloudPlatformClientBase.Communication
{
    /// <summary>
    /// Provide the interface for the Cloud Platform communication.
    /// </summary>
    [Obsolete("Use \"IHttpClient\" instead.")]
    public interface ICloudPlatformCallPerformer
    {
        /// <summary>
        /// Perform a GET call to the Cloud Platform with the given endpoint.
        /// </summary>
        /// <param name="p_Endpoind">Endpoind relative to the Cloud Platform</param>
        /// <returns>Body of the answer as a string.</returns>
        string PerformGetCall(string p_Endpoind);

        /// <summary>
        /// Preform a POST call to the Cloud Platform with a given endpoint.
        /// </summary>
        /// <param name="p_Endpoint">Endpoint relative to the Cloud Platform</param>
        /// <param name="p_RequestContent">String content of the POST request</param>
        /// <returns>Body of the answer as a string.</returns>
        string PerformPostCall(string p_Endpoint, string p_RequestContent);
        
        /// <summary>
        /// Perform a PUT call to the Cloud Platform with the given endpoint.
        /// </summary>
        /// <param name="p_Endpoint">Endpoind relative to the Cloud Platform</param>
        /// <param name="p_RequestContent">string content of the PUT call</param>
        void PerformUpdateCall(string p_Endpoint, string p_RequestContent);

        /// <summary>
        /// Performs a PUT call with a byte array of data to the Cloud Platform with the given endpoint.
        /// </summary>
        /// <param name="p_Endpoint">Endpoint relative to the Cloud Platform</param>
        /// <param name="p_RequestContent">Binary content of the PUT call</param>
        void PerformUpdateCall(string p_Endpoint, byte[] p_RequestContent);

        /// <summary>
        /// Perform a DELETE call to the Cloud Platform with the given endpoint.
        /// </summary>
        /// <param name="p_Endpoint">Endpoint relative to the Cloud Platform</param>
        void PerformDeleteCall(string p_Endpoint);

        /// <summary>
        /// Perform a DELETE call to the Cloud Platform with the given endpoint.
        /// </summary>
        /// <param name="p_Endpoint">Endpoint relative to the Cloud Platform</param>
        /// <param name="p_RequestContent">string content of the DELETE call</param>
        void PerformDeleteCall(string p_Endpoint, string p_RequestContent);
    }
}
