/*
 * Response listing range competitions, one Item each, with their base data id, name, active flag,
 * format, lanes, description and optional time window.
 */
using RangeOperations.Common.Enums;
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts.RangeCompetition
{
    public class RangeCompetitionsResponse
    {
        public RangeCompetitionsResponse()
        {
            // Starts empty, so no competitions gives an empty list.
            Items = new List<Item>();
        }

        public List<Item> Items { get; set; }

        public class Item
        {
            public Guid BaseDataId { get; set; }
            public string Name { get; set; }
            public bool Active { get; set; }
            /// <summary>
            /// The format as an enum value; Format below carries it as a string, and the two are
            /// set separately.
            /// </summary>
            public CompetitionFormat FormatId { get; set; }
            public string Format { get; set; }
            public string Lanes { get; set; }
            public string Description { get; set; }
            public DateTime? From { get; set; }
            public DateTime? To { get; set; }
        }
    }
}
