/*
 * Special event for a cross shot. The shot constructor chains to the title-setting constructor,
 * then keeps the shot and summarises its score and position.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class CrossShotRecordedEvent : ExerciseSpecialEvent
    {
        public CrossShotRecordedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.CrossShotRecorded";
        }

        public CrossShotRecordedEvent(ArtemisShot shot) : this()
        {
            CrossShot = shot;
            // Coordinates in metres are multiplied by 1000 and shown in millimetres with two
            // decimals, so 0.0123 m prints as "X:12.30".
            Description = $"Score: {shot.ScoreValue} X:{shot.XCoordinateInM * 1000:F2} Y:{shot.YCoordinateInM * 1000:F2}";
        }

        public ArtemisShot CrossShot { get; set; }
    }
}
