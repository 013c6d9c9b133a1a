/*
 * Special event with no data of its own; its constructor only sets the title translation key.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class RTSweepRepeatedEvent : ExerciseSpecialEvent
    {
        public RTSweepRepeatedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.RTSweepRepeatedEvent";
        }
    }
}
