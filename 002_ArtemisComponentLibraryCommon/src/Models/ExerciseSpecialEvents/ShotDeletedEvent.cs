/*
 * Special event that keeps the deleted shot object itself. The shot constructor chains to the
 * title-setting constructor, then writes the shot number and score into Description.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class ShotDeletedEvent : ExerciseSpecialEvent
    {
        public ShotDeletedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.ShotDeletedEvent";
        }

        public ShotDeletedEvent(ArtemisShot shot) : this()
        {
            DeletedShot = shot;
            // For example, shot 3 scoring 10 gives "Nr: 3 Score: 10".
            Description = $"Nr: {shot.ShotNumber} Score: {shot.ScoreValue}";
        }

        public ArtemisShot DeletedShot { get; set; }
    }
}
