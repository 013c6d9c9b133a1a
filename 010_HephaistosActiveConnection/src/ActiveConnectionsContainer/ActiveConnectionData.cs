/*
 * Latest known result data, view data and state for one correlation id; starts empty and
 * Initializing.
 */
namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer
{
    public class ActiveConnectionData
    {
        public string CurrentResultData { get; set; } = string.Empty;
        public string CurrentViewData { get; set; } = string.Empty;
        public ConnectionState CurrentState { get; set; } = ConnectionState.Initializing;
    }
}
