/*
 * Barcode starts as an empty string rather than null, and IncludesCrC starts false.
 */
namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class ExecuteBarcodePayload
    {
        public string Barcode { get; set; } = string.Empty;
        public bool IncludesCrC { get; set; }
    }
}
