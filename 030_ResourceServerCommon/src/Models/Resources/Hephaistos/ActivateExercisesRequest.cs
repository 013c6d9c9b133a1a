/*
 * Carries the ids of the exercises to activate; the list starts null.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class ActivateExercisesRequest
    {
        public List<Guid> ExercisesIds { get; set; }
    }
}
