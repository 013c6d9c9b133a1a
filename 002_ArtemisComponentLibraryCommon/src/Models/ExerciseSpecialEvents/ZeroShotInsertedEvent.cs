/*
 * Special event with no data of its own; its constructor only sets the title translation key.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class ZeroShotInsertedEvent : ExerciseSpecialEvent
    {
        public ZeroShotInsertedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.ZeroShotInserted";
        }
    }
}
