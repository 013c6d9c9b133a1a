/*
 * Chooses whether set-action requests enqueue or overwrite; the values are zero and one.
 */
namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
    public enum SetActionsRequestTypeEnum
    {
        Enqueue,
        Overwrite
    }
}
