/*
 * Holds the result of a popup military exercise and turns it into readable text, a one-line list
 * entry and view data for the GUI. The lists are only read here: Shots covers the whole exercise,
 * while TargetSpecificResultData carries each target's own shots, hider status and parameter
 * results. GetExerciseViewData builds one target view per entry of TargetSpecificResultData and
 * adds translated parameter strings, with the pass state first. The primary total and average both
 * come from the first entry of Totals.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Telvedor.Services.LanguagesAndTranslation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RangeDevices.Common.DeviceInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.PopupMilitaryExercise
{
    /// <summary>
    ///     Class that defines the result data for PopupMilitaryExercises.
    /// </summary>
    public class PopupMilitaryExerciseResultData : ExerciseResultData, IPrimaryTotal
    {
        /// <summary>
        ///     Gets or sets the list of all shots.
        /// </summary>
        public List<ArtemisShot> Shots { get; set; } = new List<ArtemisShot>();

        /// <summary>
        /// A list of totals for each group.
        /// </summary>
        public List<decimal> Totals { get; set; } = new List<decimal>();

        /// <summary>
        /// A list of totals represented as strings for each group.
        /// </summary>
        public List<string> TotalStrings { get; set; } = new List<string>();

        /// <summary>
        /// A list of data for each target.
        /// </summary>
        public List<SpecificPopupTargetResult> TargetSpecificResultData { get; set; } = new List<SpecificPopupTargetResult>();

        /// <summary>
        /// Gets or sets if the atlete should pass, got passed, not passed or is waiting for passed information
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ExercisePassedEnum Passed { get; set; }

        /// <summary>
        /// Gets or Sets the score that have to be hit as each shotnumber for the athlete to pass.
        /// </summary>
        public List<decimal?> ScoreToPass { get; set; }

        /// <summary>
        /// Gets or sets the list of parameter results.
        /// </summary>
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();

        /// <summary>
        /// Gets or sets the last shot of the exercise
        /// </summary>
        public ArtemisShot LastShot { get; set; }

        /// <inheritdoc />
        public override string FormatAsReadableString()
        {
            var ret = "ExerciseName: " + ExerciseName + Environment.NewLine;

            // UserSessionInformation and its UserData are dereferenced directly here, so they must
            // be set before this is called; the shooter line is added only when the display id is
            // non-empty.
            if (!string.IsNullOrEmpty(UserSessionInformation.UserData.UserDisplayId))
            {
                ret += "Shooter: " + UserSessionInformation.UserData.UserDisplayId + " "
                                   + UserSessionInformation.UserData.DisplayName + " "
                                   + UserSessionInformation.UserData.DisplayNation + Environment.NewLine;
            }

            // With no last shot the output still has a "Last Shot: " line, just with nothing after
            // it.
            var lastShotString = LastShot != null ? FormatShot(LastShot) : string.Empty;
            ret += $"ExerciseState: {CurrentExerciseState}{Environment.NewLine}"
                   + "Total: " + TotalString + Environment.NewLine
                   + $"Average: {GetPrimaryAverage()}{Environment.NewLine}"
                   + $"NumberOfShots: {NrOfCompetitionShots}{Environment.NewLine}"
                   + "Last Shot: " + lastShotString + Environment.NewLine
                   + $"Passed: {Passed}{Environment.NewLine}";

            // One line per target in list order, giving its name and current hider status.
            foreach (var targetResult in TargetSpecificResultData)
            {
                ret += $"Target {targetResult.TargetName} : {targetResult.CurrentTargetHiderStatus}{Environment.NewLine}";
            }

            return ret;
        }

        // Helper method to format a shot
        private static string FormatShot(ArtemisShot shot)
        {
            // A shot numbered 3 fired shot by shot starts with "3P". Coordinates are converted
            // from metres to millimetres and right-aligned in seven characters with two decimals,
            // so 0.01234 m prints as "  12.34".
            return $"{shot.ShotNumber}{(shot.FireKind == FireKindEnum.ShotByShot ? "P" : string.Empty)} " +
                   $"{shot.FormatPrimaryScoreWithAppendices(false)} " +
                   $"x={shot.XCoordinateInM * 1000,7:F2}\ty={shot.YCoordinateInM * 1000,7:F2}";
        }

        /// <inheritdoc />
        public override string FormatAsSingleLineListStringWithoutRank()
        {
            // The line starts with a tab and separates columns with tabs, ending with the pass
            // state. It has no group totals, and the user data is dereferenced without null
            // checks.
            var singleLineResult = $"\t{FiringPoint}\t{UserSessionInformation.UserData.UserDisplayId}\t{UserSessionInformation.UserData.DisplayName}\t{UserSessionInformation.UserData.DisplayNation}" +
                                   $"\t{TotalString}\t{GetPrimaryAverage()}\t{CurrentExerciseState}\t{Passed}";

            return singleLineResult;
        }

        /// <inheritdoc />
        public override ExerciseViewData GetExerciseViewData(ITranslationService translationService)
        {
            // Totals are presented as a single group: GroupTotals and PracticeTotals both wrap
            // TotalStrings, ShootTotal holds only TotalString, and the group and practice indexes
            // stay 0. ShotsInGroup holds every shot of the exercise, not only one target's shots.
            var ret = new ExerciseViewData
            {
                ExerciseId = Id,
                SessionId = UserSessionInformation?.SessionId ?? Guid.Empty,
                ExerciseAssignmentId = ExerciseAssignmentId,
                ExerciseState = CurrentExerciseState,
                LaneNumber = FiringPoint,
                PracticeName = string.Empty,
                ShootName = ExerciseName,
                User = UserSessionInformation?.UserData,
                GroupTotals = new List<List<string>> { TotalStrings },
                PracticeTotals = new List<List<string>> { TotalStrings },
                ShootTotal = new List<string> { TotalString },
                RangeId = RangeId,
                RangeName = RangeName,
                LanguageIdentifier = LanguageIdentifier,
                TimeZone = TimeZone,
                ShotsInGroup = Shots.Select(shot => ShotViewData.ConvertFromArtemisShot(shot)).ToList(),
                Rank = string.Empty,
                SelectedShot = ShotViewData.ConvertFromArtemisShot(LastShot),
                ShootTotalWithoutInnerten = TotalString,
                DisplayTotalString = TotalString,
                NrOfInnerTens = 0,
                FaceSelector = FaceSelector,
                FaceSpecificData = FaceSpecificData,
                ExerciseEmpty = ExerciseEmpty,
                ExerciseProgress = ExerciseProgress,
                TimerViewData = TimerViewData,
                CurrentGroupIndex = 0,
                CurrentPracticeIndex = 0,
                Comment = Comment
            };

            // An index loop is used because the view entry for target i is reached below as
            // TargetsViewData[i], so the i-th view entry is expected to match the i-th target.
            for (var i = 0; i < TargetSpecificResultData.Count; i++)
            {
                var targetSpecificResult = TargetSpecificResultData[i];
                ret.TargetsViewData.Add(new TargetViewData
                {
                    Position = targetSpecificResult.TargetName,
                    Shots = targetSpecificResult.Shots.Select(ShotViewData.ConvertFromArtemisShot).ToList(),
                    InfoLayerContributors = targetSpecificResult.InfoLayerContributorMetaDataList,
                    TargetIdent = targetSpecificResult.CurrentTargetIdent,
                    TargetPictureId = targetSpecificResult.CurrentTargetPictureId,
                });

                foreach (var parameterResult in targetSpecificResult.ParameterResults)
                {
                    // Results that give a null or empty string are skipped, so a target can show
                    // fewer strings than it has parameter results.
                    var resultString = parameterResult.ToResultString(translationService);
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        ret.TargetsViewData[i].ParameterResultStrings.Add(resultString);
                    }
                }
            }

            // The pass line always comes before the other parameter strings. Its value key is the
            // prefix with the enum member's name appended.
            ret.ParameterResultStrings.Add(
                translationService.Translate("i18n.Generic.Passed", false) + ": " +
                translationService.Translate("i18n.ExercisePassedValue." + Passed, false));

            foreach (var parameterResult in ParameterResults)
            {
                var resultString = parameterResult.ToResultString(translationService);
                if (!string.IsNullOrEmpty(resultString))
                {
                    ret.ParameterResultStrings.Add(resultString);
                }
            }

            return ret;
        }

        /// <inheritdoc />
        public override List<ArtemisShot> GetAllShots()
        {
            // A new list is returned, so callers can add or remove items without changing Shots,
            // although the shot objects themselves are shared.
            var ret = new List<ArtemisShot>();

            ret.AddRange(Shots);

            return ret;
        }

        /// <inheritdoc />
        public decimal GetPrimaryTotal()
        {
            // An empty Totals gives 0; otherwise only the first entry counts as the primary total.
            if (!Totals.Any())
            {
                return 0.0m;
            }

            return Totals[0];
        }

        /// <inheritdoc />
        public decimal GetPrimaryAverage()
        {
            // This guard avoids dividing by zero. For example, a total of 95 over 10 competition
            // shots gives an average of 9.5.
            if (NrOfCompetitionShots <= 0)
            {
                return 0.0m;
            }

            return GetPrimaryTotal() / NrOfCompetitionShots;
        }
    }
}
