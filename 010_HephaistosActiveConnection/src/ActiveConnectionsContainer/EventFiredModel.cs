/*
 * Event payload pairing a correlation id with the event one connection fired.
 */
using Hephaistos.Common.Models;
using System;

namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer
{
    public class EventFiredModel
    {
        public Guid CorrelationId { get; set; }
        public HephaistosEvent Event { get; set; }
    }
}
