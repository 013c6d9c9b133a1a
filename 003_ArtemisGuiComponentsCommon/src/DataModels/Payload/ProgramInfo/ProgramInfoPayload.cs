/*
 * Describes one device's program state for display: exercise id, shoot and practice names, scores,
 * rank, progress, state, selector values and three flags. Scores and rank are carried as
 * preformatted strings.
 */
using System;
using Newtonsoft.Json;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ProgramInfo
{
    /// <summary>
    /// Under Newtonsoft.Json, members that are null are left out of the output; the strings start
    /// empty, so they drop only when null is assigned explicitly.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ProgramInfoPayload
    {
        public string DeviceIndex { get; set; } = string.Empty;
        /// <summary>
        /// Guid.Empty stands for no exercise until one is set.
        /// </summary>
        public Guid ExerciseId { get; set; } = Guid.Empty;
        public string ShootName { get; set; } = string.Empty;
        public string PracticeName { get; set; } = string.Empty;
        public string GroupScore { get; set; } = string.Empty;
        public string PracticeScore { get; set; } = string.Empty;
        public string TotalScore { get; set; } = string.Empty;
        public string TotalScoreWithoutInnerten { get; set; } = string.Empty;
        public string Rank { get; set; } = string.Empty;
        public string ExerciseProgress { get; set; } = string.Empty;
        public string ExerciseState { get; set; } = string.Empty;
        public string FaceSelector { get; set; } = string.Empty;
        public string ScoreBoxSelector { get; set; } = string.Empty;
        /// <summary>
        /// All three flags start false, so a fresh payload reports no remote control, no selected
        /// athlete and not ready for the next exercise.
        /// </summary>
        public bool ExerciseRemoteControlled { get; set; } = false;
        public bool IsSelectedAthlete { get; set; } = false;
        public bool ReadyForNextExercise { get; set; } = false;
    }
}
