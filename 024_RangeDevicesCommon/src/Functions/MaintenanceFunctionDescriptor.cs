/*
 * Describes one maintenance function a device offers: its id, display name, parameter type name
 * and parameter description.
 */
namespace RangeDevices.Common.Functions
{
    public class MaintenanceFunctionDescriptor
    {
        public string Id { get; set; } = default!;
        public string Name { get; set; } = default!;
        public string ParameterDescriptor { get; set; } = default!;
        public string ParameterDescription { get; set; } = string.Empty;
    }
}
