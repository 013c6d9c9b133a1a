/*
 * Timing modes immediate, initiate and complete, explicitly numbered zero to two.
 */
namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
    public enum TimedMode
    {
        Immediate = 0,
        Initiate = 1,
        Complete = 2,
    }
}
