/*
 * Pairs a maintenance function descriptor with its parameter, serialized as a string, for dispatch
 * by id.
 */
namespace RangeDevices.Common.Functions
{
    public class MaintenanceFunctionParameters
    {
        public MaintenanceFunctionDescriptor FunctionDescriptor { get; set; } = default!;
        public string SerializedParameter { get; set; } = default!;
    }
}
