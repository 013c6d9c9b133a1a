/*
 * Special event for an extra recorded shot. The parameterless constructor sets the title
 * translation key; the shot constructor chains to it, then stores the shot and builds the
 * description.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class AdditionalShotRecordedEvent : ExerciseSpecialEvent
    {
        public AdditionalShotRecordedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.AdditionalShotRecorded";
        }

        public AdditionalShotRecordedEvent(ArtemisShot shot, string description) : this()
        {
            AdditionalShot = shot;
            // The score is appended to the given text, so "Late" with a score of 9 becomes "Late
            // score:9"; the shot must not be null.
            Description = $"{description} score:{shot.ScoreValue}";
        }

        public ArtemisShot AdditionalShot { get; set; }
    }
}
