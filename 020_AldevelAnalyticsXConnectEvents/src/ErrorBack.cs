/*
 * Defines a concrete xConnect event; the converter and the model both key on its fixed definition
 * id.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class ErrorBack : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("20BB4C3F-E51F-49CF-9EFD-CDBB2D0BB40D");
        public ErrorBack(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
