using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class ShotScoreManuallySetEvent : ExerciseSpecialEvent
    {
        public ShotScoreManuallySetEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.ShotScoreManuallySet";
        }

        /// <summary>
        /// Keeps the manually set value apart from the shot's own score.
        /// </summary>
        public ShotScoreManuallySetEvent(ArtemisShot shot, decimal scoreValue) : this()
        {
            ShotId = shot.Id;
            ScoreValue = scoreValue;
            Description = $"Nr: {shot.ShotNumber} ShotId:{shot.Id} score manually set to: {scoreValue}";
        }

        /// <summary>
        /// Id of the shot whose score was manually set
        /// </summary>
        public Guid ShotId { get; set; }

        /// <summary>
        /// Manually set score value
        /// </summary>
        public decimal ScoreValue { get; set; }
    }
}
