/*
 * Distinguishes broadcast from specific field test requests, numbered one and two.
 */
namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
    public enum FieldTestRequestType
    {
        Broadcast = 1,
        Specific = 2,
    }
}
