/*
 * Names used for notifications: a library name and nested object names for changed events and
 * server status.
 */
namespace RangeOperations.Common.ServiceInteraction;

public static class RangeOperationsNotificationNaming
{
    public const string LibraryName = "Notification";

	public static class Objects
	{
		public const string ChangedEvent = "ChangedEvent";
		public const string ServerStatus = "ServerStatus";
    }
}
