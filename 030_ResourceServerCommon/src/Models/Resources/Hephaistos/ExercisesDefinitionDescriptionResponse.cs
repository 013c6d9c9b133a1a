/*
 * The outer type has no members of its own; each nested Item pairs an exercise definition id with
 * its name, distance and weapon as text.
 */
using System;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class ExercisesDefinitionDescriptionResponse
    {

        public ExercisesDefinitionDescriptionResponse()
        {
        }

        public class Item
        {
            public Guid ExerciseDefinitionId { get; set; }

            public string Name { get; set; }

            public string Distance { get; set; }

            public string Weapon { get; set; }
        }
 
    }
}
