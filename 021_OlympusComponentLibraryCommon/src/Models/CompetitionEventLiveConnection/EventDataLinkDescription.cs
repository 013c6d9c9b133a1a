/*
 * Describes one data channel of an event: its path, the event id, its data topic and its view data
 * type.
 */
using System;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventLiveConnection
{
    public class EventDataLinkDescription
    {
        public string? Name { get; set; }
        public string Path { get; set; } = string.Empty;
        public Guid EventId { get; set; } = Guid.Empty;
        public string DataTopic { get; set; } = string.Empty;
        public string ViewDataType { get; set; } = string.Empty;

        /// <summary>
        /// Copies all five properties into a new instance; they are strings and a Guid, so nothing
        /// is shared that can be changed in place.
        /// </summary>
        public EventDataLinkDescription Clone()
        {
            return new EventDataLinkDescription
            {
                Name = Name,
                Path = Path,
                DataTopic = DataTopic,
                EventId = EventId,
                ViewDataType = ViewDataType
            };
        }
    }
}
