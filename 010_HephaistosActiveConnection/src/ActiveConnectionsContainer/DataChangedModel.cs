/*
 * Event payload pairing a correlation id with new data text.
 */
using System;

namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer
{
    public class DataChangedModel
    {
        public Guid CorrelationId { get; set; }
        public string Data { get; set; }
    }
}
