/*
 * Special event for an elapsed timer. The parameterised constructor chains to the title-setting
 * one, then stores the moment the timer ran out along with the given description.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class TimerElapsedEvent : ExerciseSpecialEvent
    {
        public TimerElapsedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.TimerElapsed";
        }

        public TimerElapsedEvent(DateTimeOffset elapsedTime, string description) : this()
        {
            ElapsedAt = elapsedTime;
            // CreatedAt is overwritten so the event is dated at the elapse moment, not at
            // construction.
            CreatedAt = elapsedTime;
            Description = description;
        }

        /// <summary>
        /// Timestamp where timer was elapsed
        /// </summary>
        public DateTimeOffset ElapsedAt { get; set; } = DateTimeOffset.Now;
    }
}
