/*
 * Event payload pairing a correlation id with the state it entered.
 */
using System;

namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer
{
    public class StatusChangedModel
    {
        public Guid CorrelationId { get; set; }

        public ConnectionState NewState { get; set; }
    }
}
