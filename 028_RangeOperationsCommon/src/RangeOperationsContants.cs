/*
 * Holds the property name "SessionDataType" as a shared constant.
 */
namespace RangeOperations.Common;

public static class RangeOperationsContants
{
    public const string SessionDataTypeProperty = "SessionDataType";
}
