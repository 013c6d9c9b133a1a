/*
 * A batch of service warnings tagged with a WebSocket connection id.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Service
{
    public class Warnings
    {
        public List<ServiceWarning> ServiceWarnings { get; set; }

        public string WebSocketConnectionId { get; set; }
    }
}
