/*
 * Collects the results of successive groups in a grouping/zeroing exercise and turns them into
 * text or view data. The text methods walk every group, while GetExerciseViewData shows only the
 * last group in the list, on a single target. Group order matters: the last entry is treated as
 * the current group for shots, spread, mean point of impact and parameter results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.GroupingZeroing
{
    public class GroupingZeroingResultData : ExerciseResultData
    {
        public List<GroupGroupingZeroingResult> GroupingZeroingResults { get; set; } = new List<GroupGroupingZeroingResult>();
        public int NrOfShots { get; set; }
        public List<InfoLayerContributorMetaData> InfoLayerContributorMetaDataList { get; set; } = new List<InfoLayerContributorMetaData>();
        /// <summary>
        /// -1 and Guid.Empty are the "no target assigned" defaults and are passed into the view
        /// data unchanged.
        /// </summary>
        public int TargetIdent { get; set; } = -1;
        public Guid TargetPictureId { get; set; } = Guid.Empty;
        public ExercisePassedEnum Passed { get; set; }
        public int NrOfPassedGroups { get; set; }
        public int NrOfConsecutivePassedGroups { get; set; }

        public override string FormatAsReadableString()
        {
            string result = "ExerciseName: " + ExerciseName + Environment.NewLine;
            // Reads UserSessionInformation.UserData without a null check, so it must be set before
            // formatting; only a non-empty display id makes the shooter line appear.
            if (!string.IsNullOrEmpty(UserSessionInformation.UserData.UserDisplayId))
            {
                result += ("Shooter: " + UserSessionInformation.UserData.UserDisplayId + " " + UserSessionInformation.UserData.DisplayName + " " + UserSessionInformation.UserData.DisplayNation + Environment.NewLine);
            }
            foreach (GroupGroupingZeroingResult groupResult in GroupingZeroingResults)
            {
                // Each group's shots are written first, and its Grouped/Zeroed line follows only
                // once the group is decided.
                groupResult.Shots.ForEach(x => result += FormatShot(x) + Environment.NewLine);
                if (groupResult.Decided)
                {
                    result += $"Grouped: {groupResult.Grouped} Zeroed: {groupResult.Zeroed}{Environment.NewLine}";
                }
            }

            return result;
        }

        private string FormatShot(ArtemisShot shot)
        {
            // Coordinates are turned into millimetres and right-aligned in 7 characters with two
            // decimals: shot 3 fired shot by shot at x = 0.00125 m gives "3P" and "x=   1.25".
            return
                $"{shot.ShotNumber}{(shot.FireKind == FireKindEnum.ShotByShot ? "P" : string.Empty)} {shot.FormatPrimaryScoreWithAppendices(false)} x={shot.XCoordinateInM * 1000,7:F2}\ty={shot.YCoordinateInM * 1000,7:F2}";
        }

        public override string FormatAsSingleLineListStringWithoutRank()
        {
            string result = string.Empty;
            foreach (GroupGroupingZeroingResult groupGroupingZeroingResult in GroupingZeroingResults)
            {
                if (groupGroupingZeroingResult.Decided)
                {
                    // Undecided groups add nothing, so the result is an empty string until a group
                    // is decided; each decided group ends with a tab.
                    result += $"Grouped: {groupGroupingZeroingResult.Grouped} Zeroed: {groupGroupingZeroingResult.Zeroed}\t";
                }
            }
            return result;
        }

        public override ExerciseViewData GetExerciseViewData(ITranslationService translationService)
        {
            // Last() throws on an empty list, so at least one group must exist before view data is
            // built.
            GroupGroupingZeroingResult lastGroup = GroupingZeroingResults.Last();
            // TotalString fills every total field. CurrentGroupIndex is looked up with Equals,
            // which this class does not override, so for the last instance it gives Count - 1
            // unless that same instance also appears earlier.
            ExerciseViewData vd = new ExerciseViewData()
            {
                ExerciseId = Id,
                SessionId = UserSessionInformation != null ? UserSessionInformation.SessionId : System.Guid.Empty,
                ExerciseAssignmentId = ExerciseAssignmentId,
                ExerciseState = CurrentExerciseState,
                LaneNumber = FiringPoint,
                PracticeName = string.Empty,
                ShootName =  ExerciseName,
                User = UserSessionInformation.UserData,
                PracticeTotals = new List<List<string>>() { new List<string>() { TotalString } },
                ShootTotal = new List<string>() { TotalString },
                RangeId = RangeId,
                RangeName = RangeName,
                LanguageIdentifier = LanguageIdentifier,
                TimeZone = TimeZone,
                FaceSelector = FaceSelector,
                FaceSpecificData = FaceSpecificData,
                ExerciseEmpty = ExerciseEmpty,
                ExerciseProgress = ExerciseProgress,
                TimerViewData = TimerViewData,
                ShotsInGroup = lastGroup.Shots.Select((ArtemisShot shot) => ShotViewData.ConvertFromArtemisShot(shot)).ToList(),
                Rank = string.Empty,
                SelectedShot = ShotViewData.ConvertFromArtemisShot(lastGroup.LastShot),
                ShootTotalWithoutInnerten = TotalString,
                DisplayTotalString = TotalString,
                NrOfInnerTens = 0,
                TargetsViewData = new List<TargetViewData>()
                {
                    new TargetViewData()
                    {
                        // A single target is shown, with an empty position, carrying only the last
                        // group's shots and info-layer metadata.
                        Position = string.Empty,
                        Shots = lastGroup.Shots.Select((ArtemisShot shot) => ShotViewData.ConvertFromArtemisShot(shot)).ToList(),
                        InfoLayerContributors = lastGroup.InfoLayerContributorMetaDataList,
                        TargetIdent = TargetIdent,
                        TargetPictureId = TargetPictureId
                    }
                },
                CurrentGroupIndex = GroupingZeroingResults.FindIndex(x => x.Equals(lastGroup)),
                CurrentPracticeIndex = 0,
                Comment = Comment
         };

            // Every group, decided or not, adds one GroupTotals row of the form "<grouped
            // abbr>:<yes/no abbr> <zeroed abbr>:<yes/no abbr>"; an undecided group shows the No
            // abbreviation for both.
            foreach (GroupGroupingZeroingResult groupGroupingZeroingResult in GroupingZeroingResults)
            {
                // The ?? turns a null translation into an empty string; the Grouped/Zeroed
                // abbreviation keys in the next line have no such fallback.
                string grouped = groupGroupingZeroingResult.Grouped ? translationService.Translate("i18n.Parameter.Yes.Abbreviation") ?? "" : translationService.Translate("i18n.Parameter.No.Abbreviation") ?? "";
                string zeroed = groupGroupingZeroingResult.Zeroed ? translationService.Translate("i18n.Parameter.Yes.Abbreviation") ?? "" : translationService.Translate("i18n.Parameter.No.Abbreviation") ?? "";
                vd.GroupTotals.Add(new List<string>() { $"{translationService.Translate("i18n.Parameter.Grouped.Abbreviation") }:{grouped} {translationService.Translate("i18n.Parameter.Zeroed.Abbreviation") }:{zeroed}" });
            }

            // Passed is written by its enum name, not through the translation service.
            vd.ParameterResultStrings.Add($"{translationService.Translate("i18n.Generic.Passed")}: {Passed}");
            // Metres are scaled to millimetres, so an extreme spread of 0.0234 m reads "23.40mm".
            vd.ParameterResultStrings.Add($"{translationService.Translate("i18n.Reporting.ExtremeSpread.Abbreviation")}: {lastGroup.ExtremeSpreadInM * 1000:F2}mm");
            vd.ParameterResultStrings.Add($"{translationService.Translate("i18n.Generic.Parameter.MPI.Abbreviation")}: {lastGroup.MpiXInM * 1000:F2}mm, {lastGroup.MpiYInM * 1000:F2}mm");
            // Only the last group's parameter results are listed, and results that format to null
            // or empty are skipped.
            foreach (ParameterResultAbstract parameterResult in lastGroup.ParameterResults)
            {
                string result = parameterResult.ToResultString(translationService);
                if (!string.IsNullOrEmpty(result))
                {
                    vd.ParameterResultStrings.Add(result);
                }
            }

            return vd;
        }

        public override List<ArtemisShot> GetAllShots()
        {
            List<ArtemisShot> allShots = new List<ArtemisShot>();
            // Shots come out flattened in group order, sighting or not, as stored.
            allShots.AddRange(GroupingZeroingResults.SelectMany(group => group.Shots));
            return allShots;
        }
    }
}
