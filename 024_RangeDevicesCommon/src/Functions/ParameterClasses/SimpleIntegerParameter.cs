/*
 * Wraps one integer so a maintenance parameter can be JSON-serialized as an object.
 */
namespace RangeDevices.Common.Functions.ParameterClasses
{
    public class SimpleIntegerParameter
    {
        public int Value { get; set; }
    }
}
