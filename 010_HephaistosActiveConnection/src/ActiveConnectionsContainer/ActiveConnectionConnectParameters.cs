/*
 * Flags choosing which feeds a new connection subscribes to: result data, view data, events.
 */
namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer
{
    public class ActiveConnectionConnectParameters
    {
        public bool ConnectToResultData { get; set; }
        public bool ConnectToViewData { get; set; }
        public bool ConnectToEventFeed { get; set; }
    }
}
