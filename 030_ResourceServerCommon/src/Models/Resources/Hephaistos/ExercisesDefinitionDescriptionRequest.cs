/*
 * Carries the exercise definition ids whose descriptions are requested; the list starts empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class ExercisesDefinitionDescriptionRequest
    {
        public ExercisesDefinitionDescriptionRequest()
        {
            ExerciseDefinitions = new List<Guid>();
        }
        public List<Guid> ExerciseDefinitions { get; set; }
    }
}
