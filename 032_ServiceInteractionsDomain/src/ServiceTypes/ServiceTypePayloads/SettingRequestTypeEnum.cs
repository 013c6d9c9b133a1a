/*
 * Internal kinds of setting request, update, get or current, numbered from one.
 */
namespace ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads
{
    internal enum SettingRequestTypeEnum
    {
        Update = 1,
        Get = 2,
        Current = 3,
    }
}
