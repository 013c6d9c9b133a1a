/*
 * Keeps the result of an exercise split into stages, each holding sighting groups, competition
 * groups and parallel numeric/string totals. CurrentStageIndex points at the active stage. The
 * text formatters treat every stage before it as finished, printing only their totals, and show
 * group detail and shots for the active one. GetExerciseViewData takes the last group of the
 * active stage, sighting or competition, as the shown target. The interface methods expose totals,
 * average, innertens and per-series totals across all stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage;
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfMultiStage
{
    public class MultiStageExerciseResultData : ExerciseResultData,
        IPrimaryTotal,
        IInnertens,
        ISeriesTotals
    {
        /// <summary>
        /// Indexed directly by CurrentStageIndex in several methods, so that index must lie within
        /// this list.
        /// </summary>
        public List<StageResultData> StageResults { get; set; } = new List<StageResultData>();

        public int CurrentStageIndex { get; set; }

        /// <summary>
        /// Index 0 is the primary total used by GetPrimaryTotal and, in string form, as
        /// ShootTotalWithoutInnerten.
        /// </summary>
        public List<decimal> Totals { get; set; } = new List<decimal>();
        public List<string> TotalStrings { get; set; } = new List<string>();

        public int NrOfInnertens { get; set; }

        public bool UseInnerTens { get; set; }
        public int CurrentTargetIdent { get; set; } = -1;
        public Guid CurrentTargetPictureId { get; set; } = Guid.Empty;
        public string TargetPosition { get; set; } = string.Empty;

        public ArtemisShot LastShot { get; set; }

        public override string FormatAsReadableString()
        {
            string result = "Name: " + ExerciseName + Environment.NewLine +
                            $"ExerciseState: {CurrentExerciseState}{Environment.NewLine}" +
                            "Total: " + TotalString + Environment.NewLine;
            //All others stages
            for (int i = 0; i < CurrentStageIndex; i++)
            {
                // A finished stage prints the first entry of each group total and of its stage
                // total, so each of those lists needs at least one element.
                StageResultData stage = StageResults[i];
                result += stage.StageName + ": ";
                stage.GroupTotalStrings.ForEach(t => { result += "\t" + t[0]; });
                result += "\t" + stage.StageTotalStrings[0] + Environment.NewLine;
            }
            //Stage with the current group
            StageResultData currentStage = StageResults[CurrentStageIndex];
            result += "CurrentStage: " + currentStage.StageName + Environment.NewLine;
            result += "GroupTotals:";
            // The current stage shows every value of a group total joined by "/", for example
            // ["95", "95.3"] becomes "95/95.3".
            currentStage.GroupTotalStrings.ForEach(x => { result += $"\t{string.Join("/", x)}"; });
            result += Environment.NewLine +
                      "StageTotal: " + currentStage.StageTotalStrings[0] + Environment.NewLine;
            //Print current shots
            result += "CurrentShots: " + Environment.NewLine;
            // The stage's own StageState chooses between sighting and competition shots here;
            // GetExerciseViewData uses CurrentExerciseState instead.
            if (currentStage.StageState == ExerciseState.InSighting)
            {
                // Last() needs at least one sighting group while the stage is in sighting, whereas
                // the competition branch prints nothing when no group exists.
                currentStage.SightingShots.Last().Shots.ForEach(x =>
                    result += "\t" + FormatShot(x) + Environment.NewLine);
            }
            else
            {
                currentStage.CompetitionGroups.LastOrDefault()?.Shots.ForEach(x =>
                    result += "\t" + FormatShot(x) + Environment.NewLine);
            }

            return result;
        }

        public override string FormatAsSingleLineListStringWithoutRank()
        {
            // Builds one tab-separated row: firing point, user id, name and nation, then the
            // totals of the finished stages, the current group totals, the current stage total,
            // the overall total, the average and the state.
            string result =
                $"\t{FiringPoint}\t{UserSessionInformation.UserData.UserDisplayId}\t{UserSessionInformation.UserData.DisplayName}\t{UserSessionInformation.UserData.DisplayNation}";
            for (int i = 0; i < CurrentStageIndex; i++)
            {
                result += "\t" + StageResults[i].StageTotalStrings[0];
            }
            StageResults[CurrentStageIndex].GroupTotalStrings.ForEach(x => { result += $"\t{string.Join("/", x)}"; });
            result += "\t" + StageResults[CurrentStageIndex].StageTotalStrings[0];
            result += $"\t{TotalString}\t{GetPrimaryAverage()}\t{CurrentExerciseState}";

            return result;
        }

        /// <summary>
        /// Same layout as the shot line of the grouping/zeroing result: the number gets a "P"
        /// suffix for shot-by-shot fire, and coordinates are in millimetres with width 7 and two
        /// decimals.
        /// </summary>
        private static string FormatShot(ArtemisShot shot)
        {
            return
                $"{shot.ShotNumber}{(shot.FireKind == FireKindEnum.ShotByShot? "P" : string.Empty)} {shot.FormatPrimaryScoreWithAppendices(false)} x={shot.XCoordinateInM * 1000,7:F2}\ty={shot.YCoordinateInM * 1000,7:F2}";
        }

        public override ExerciseViewData GetExerciseViewData(ITranslationService translationService)
        {
            // This indexing fails unless CurrentStageIndex is a valid position in StageResults.
            StageResultData currentStage = StageResults[CurrentStageIndex];
            ExerciseViewData vd = new ExerciseViewData()
            {
                ExerciseId = Id,
                SessionId = UserSessionInformation?.SessionId ?? Guid.Empty,
                ExerciseAssignmentId = ExerciseAssignmentId,
                ExerciseState = CurrentExerciseState,
                IsSighting = (CurrentExerciseState == ExerciseState.InSighting),
                LaneNumber = FiringPoint,
                PracticeName = currentStage.StageName,
                ShootName = ExerciseName,
                User = UserSessionInformation?.UserData,
                GroupTotals = currentStage.GroupTotalStrings,
                PracticeTotals = StageResults.Select(x => x.StageTotalStrings).ToList(),
                ShootTotal = TotalStrings,
                RangeId = RangeId,
                RangeName = RangeName,
                LanguageIdentifier = LanguageIdentifier,
                TimeZone = TimeZone,
                Rank = string.Empty,
                SelectedShot = ShotViewData.ConvertFromArtemisShot(LastShot),
                ShootTotalWithoutInnerten = TotalStrings.Count > 0 ? TotalStrings[0] : string.Empty,
                DisplayTotalString = TotalString,
                NrOfInnerTens = 0,
                FaceSelector = FaceSelector,
                FaceSpecificData = FaceSpecificData,
                ExerciseEmpty = ExerciseEmpty,
                ExerciseProgress = ExerciseProgress,
                TimerViewData = TimerViewData,
                CurrentGroupIndex = 0,
                CurrentPracticeIndex = CurrentStageIndex,
                Comment = Comment
            };

            // Starts with an empty shot list, so the target stays empty when no group is found
            // below.
            TargetViewData target = new TargetViewData()
            {
                Position = TargetPosition,
                TargetIdent = CurrentTargetIdent,
                TargetPictureId = CurrentTargetPictureId,
                Shots = new List<ShotViewData>()
            };

            // With no sighting groups in sighting state, no group is shown.
            GroupData currentGroup = currentStage.SightingShots.LastOrDefault();
            // Outside sighting, the last competition group replaces the sighting group even when
            // it is null, so a stage without competition groups shows no shots.
            if (CurrentExerciseState != ExerciseState.InSighting)
            {
                currentGroup = currentStage.CompetitionGroups.LastOrDefault();
            }

            if (currentGroup != null)
            {
                target.Shots = currentGroup.Shots.Select(ShotViewData.ConvertFromArtemisShot).ToList();
                target.InfoLayerContributors = currentGroup.InfoLayerContributorMetaDataList;
                // The index is always looked up in CompetitionGroups, so a current sighting group
                // gives -1 unless an equal group sits in that list; with no group it stays 0.
                vd.CurrentGroupIndex = currentStage.CompetitionGroups.FindIndex(x => x.Equals(currentGroup));
            }

            // ShotsInGroup and the target share the same list instance.
            vd.ShotsInGroup = target.Shots;
            vd.TargetsViewData.Add(target);

            return vd;
        }

        public List<ArtemisShot> GetCurrentStageCompetitionShots()
        {
            // Includes dummy shots, unlike GetAllCompetitionShots, and covers only the current
            // stage.
            return StageResults[CurrentStageIndex].CompetitionGroups.SelectMany(group => group.Shots).ToList();
        }

        public List<ArtemisShot> GetAllCompetitionShots()
        {
            // Walks every stage in order and drops shots for which IsDummyShot() is true.
            return StageResults.SelectMany(stage => stage.CompetitionGroups.SelectMany(group => group.Shots)).Where(shot => !shot.IsDummyShot()).ToList();
        }

        public override List<ArtemisShot> GetAllShots()
        {
            List<ArtemisShot> allShots = new List<ArtemisShot>();
            foreach (StageResultData stage in StageResults)
            {
                // Each stage contributes its sighting shots first, then its competition shots,
                // dummy shots included.
                allShots.AddRange(stage.SightingShots.SelectMany(sightingGroup => sightingGroup.Shots));
                allShots.AddRange(stage.CompetitionGroups.SelectMany(group => group.Shots));
            }
            return allShots;
        }

        public decimal GetPrimaryTotal()
        {
            // An empty Totals list counts as a primary total of zero.
            if (!Totals.Any())
            {
                return 0.0m;
            }

            return Totals[0];
        }

        public decimal GetPrimaryAverage()
        {
            // Guards the division: zero or negative shot counts give 0; otherwise a total of 190.4
            // over 20 shots gives 9.52.
            if (NrOfCompetitionShots <= 0)
            {
                return 0.0m;
            }

            return GetPrimaryTotal() / NrOfCompetitionShots;
        }

        public int GetNrOfInnertens()
        {
            return NrOfInnertens;
        }

        public bool UsesInnertens()
        {
            return UseInnerTens;
        }

        /// <summary>
        /// Counts group-total entries over all stages, so a group without a GroupTotals entry is
        /// not counted as a series.
        /// </summary>
        public int GetTotalNumberOfSeries()
        {
            int totalNrOfSeries = 0;
            StageResults.ForEach(stageData => totalNrOfSeries += stageData.GroupTotals.Count);
            return totalNrOfSeries;
        }

        public List<decimal> GetSeriesPrimaryTotals()
        {
            List<decimal> allSeries = new List<decimal>();
            // Takes the first value of each group total, in stage order and then group order
            // within a stage.
            StageResults.ForEach(stageData =>
                allSeries.AddRange(
                    stageData.GroupTotals.ConvertAll(groupTotal => groupTotal[0])));
            return allSeries;
        }

    }
}
