using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class ScorePenaltyOnShotEvent : ExerciseSpecialEvent
    {
        public ScorePenaltyOnShotEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.PenaltyOnShot";
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so the title is set again here; a null
        /// shot or penalty throws.
        /// </summary>
        public ScorePenaltyOnShotEvent(ArtemisShot shot, PenaltyModel penalty)
        {
            ShotId = shot.Id;
            Penalty = penalty;
            Title = "i18n.ExerciseSpecialEvent.PenaltyOnShot";
            // The deduction is shown negated, e.g. a DeductionValue of 2 appears as -2.
            Description = $"Nr: {shot.ShotNumber} ShotId:{shot.Id} {penalty.Rule}:{penalty.Description} {-penalty.DeductionValue}";
        }

        /// <summary>
        /// Id of the shot where the penalty was added to
        /// </summary>
        public Guid ShotId { get; set; }

        /// <summary>
        /// The penalty model information
        /// </summary>
        public PenaltyModel Penalty { get; set; }
    }
}
