using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    /// <summary>
    /// A shot was added artificially
    /// </summary>
    public class ShotAddedEvent : ExerciseSpecialEvent
    {
        /// <summary>
        /// Records a shot that was added by hand rather than detected.
        /// </summary>
        public ShotAddedEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.ShotAddedEvent";
        }

        /// <summary>
        /// ctor
        /// </summary>
        public ShotAddedEvent(ArtemisShot shot, bool isFromSpecialEvent = false) : this()
        {         
            // Keeps only the id and number, not the shot itself, so later changes to the shot are
            // not reflected here.
            AddedShotId = shot.Id;
            ShotNumber = shot.ShotNumber;
            IsFromSpecialEvent = isFromSpecialEvent;
            Description = $"At Nr: {shot.ShotNumber} Id: {shot.Id} FromSpecialEvent: {isFromSpecialEvent}";
        }


        /// <summary>
        /// The id of the added shot
        /// </summary>
        public Guid AddedShotId { get; set; } = Guid.Empty;
        /// <summary>
        /// Is added by special event
        /// </summary>
        public bool IsFromSpecialEvent { get; set; }
        /// <summary>
        /// The initial shot number of the shot
        /// </summary>
        public int ShotNumber { get; set; }
    }
}
