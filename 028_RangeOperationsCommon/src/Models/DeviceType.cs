/*
 * Two device kinds, with Target as the zero default.
 */
namespace RangeOperations.Common.Models;

public enum DeviceType
{
    Target,
    Firing
}
