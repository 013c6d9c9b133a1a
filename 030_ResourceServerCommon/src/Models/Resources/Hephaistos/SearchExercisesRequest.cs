/*
 * Carries the ids of exercises to search for, starting as an empty list.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class SearchExercisesRequest
    {
        public List<Guid> Ids { get; set; } = new List<Guid>();
    }
}
