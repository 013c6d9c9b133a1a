/*
 * Holds a complete shooting result: last shot, totals, practices, parameter results, legacy firer
 * data, user session, range and exercise details, timer state, weapon, user-specific data, and
 * print and backup strings. It nests the other Styx classes, so a single shot is reached through
 * Practices, then Groups, then Shots. Each property is a plain auto-property with no checks or
 * derived values.
 */
using System;

namespace StyxModels
{
    public class StyxResult
    {
        public StyxLastshot LastShot { get; set; }
        /// <summary>
        /// Plain floats, so a missing total can't be null here, unlike StyxGroup.Totals.
        /// </summary>
        public float[] Totals { get; set; }
        public string[] DisplayTotalStrings { get; set; }
        public StyxPractice[] Practices { get; set; }
        public int NrOfInnerTens { get; set; }
        public StyxParameterresult[] ParameterResults { get; set; }
        /// <summary>
        /// Stored beside LegacyFirerInformation and LegacyShootLogEventStartTime; nothing here ties
        /// the flag to whether those are set.
        /// </summary>
        public bool IsLegacy { get; set; }
        public StyxLegacyfirerinformation LegacyFirerInformation { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so when unset it reads as DateTime.MinValue rather than null;
        /// ExerciseStart behaves the same way.
        /// </summary>
        public DateTime LegacyShootLogEventStartTime { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Leads to the session id and the StyxUserdata holding the user's names and ids.
        /// </summary>
        public StyxUsersessionInformation UserSessionInformation { get; set; }
        public int Serial { get; set; }
        public string RangeId { get; set; }
        public string RangeName { get; set; }
        public string LanguageIdentifier { get; set; }
        public string TimeZone { get; set; }
        public string ExerciseAssignmentId { get; set; }
        public DateTime ExerciseStart { get; set; }
        public int Rank { get; set; }
        public int NrOfCompetitionShots { get; set; }
        public bool ExerciseEmpty { get; set; }
        public string ExerciseProgress { get; set; }
        public StyxExercisespecialevent[] ExerciseSpecialEvents { get; set; }
        public string CurrentExerciseState { get; set; }
        public int FiringPoint { get; set; }
        public string ExerciseName { get; set; }
        public string TotalString { get; set; }
        public string FaceSelector { get; set; }
        /// <summary>
        /// Groups the timer state code, start time and total seconds.
        /// </summary>
        public StyxTimerviewdata TimerViewData { get; set; }
        public string FaceSpecificData { get; set; }
        public string WeaponId { get; set; }
        public string WeaponName { get; set; }
        public string Comment { get; set; }
        public StyxUserspecificdata UserSpecificData { get; set; }
        public string PrintStreamData { get; set; }
        public string BackupDataString { get; set; }
        public string ComponentDefinitionId { get; set; }
        public string ResultDataType { get; set; }
        public string ProductVersion { get; set; }
    }
}
