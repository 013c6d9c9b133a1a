/*
 * Tree describing the live data of an event: each node lists its own result and view data channels
 * and holds one child node per sub-event. Clone copies the whole tree, and the two Get methods
 * flatten the channels of every node into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventLiveConnection
{
    public class CompetitionEventConnectionDescriptor
    {
        public string Name { get; set; } = string.Empty;
        public Guid EventId { get; set; } = Guid.Empty;

        public List<EventDataLinkDescription> AvailableResultChannels { get; set; } = [];

        public List<EventDataLinkDescription> AvailableViewDataChannels { get; set; } = [];

        public List<CompetitionEventConnectionDescriptor> SubEvents { get; set; } = [];

        /// <summary>
        /// Deep copy: each channel and each sub-event descriptor is cloned recursively, so changing
        /// the copy leaves the original tree untouched.
        /// </summary>
        public CompetitionEventConnectionDescriptor Clone()
        {
            return new CompetitionEventConnectionDescriptor
            {
                Name = Name,
                EventId = EventId,
                AvailableResultChannels = AvailableResultChannels
                    .Select(availableResult => availableResult.Clone()).ToList(),
                AvailableViewDataChannels = AvailableViewDataChannels
                    .Select(availableViewData => availableViewData.Clone()).ToList(),
                SubEvents = SubEvents.Select(subevent => subevent.Clone()).ToList(),
            };
        }

        /// <summary>
        /// Walks the tree depth-first, taking a node's own channels before those of its sub-events
        /// in list order. Example: a root with 2 channels, one sub-event with 1 channel and a
        /// grandchild with 1 channel gives 4 entries in the order root, sub-event, grandchild. The
        /// list is new, but its entries are the same channel objects, not copies.
        /// </summary>
        public List<EventDataLinkDescription> GetAllResultChannels()
        {
            List<EventDataLinkDescription> result = new List<EventDataLinkDescription>(AvailableResultChannels);
            SubEvents.ForEach(subEvent => result.AddRange(subEvent.GetAllResultChannels()));
            return result;
        }

        /// <summary>
        /// Same traversal and ordering as GetAllResultChannels, applied to view data channels.
        /// </summary>
        public List<EventDataLinkDescription> GetAllViewChannels()
        {
            List<EventDataLinkDescription> result = new List<EventDataLinkDescription>(AvailableViewDataChannels);
            SubEvents.ForEach(subEvent => result.AddRange(subEvent.GetAllViewChannels()));
            return result;
        }
    }
}
