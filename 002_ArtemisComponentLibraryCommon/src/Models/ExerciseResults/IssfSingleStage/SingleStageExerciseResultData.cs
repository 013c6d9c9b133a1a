using System;
using System.Collections.Generic;
using System.Linq;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.EventPayloads;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Telvedor.Services.LanguagesAndTranslation;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage
{
    /// <summary>
    ///     Class that defines the result data for SingleStageExercises.
    /// </summary>
    public class SingleStageExerciseResultData : ExerciseResultData, IPrimaryTotal, IInnertens, ISeriesTotals
    {
        /// <summary>
        ///     Gets or sets the list of groups for sighting shots.
        /// </summary>
        public List<SightingGroupData> SightingShots { get; set; } = new List<SightingGroupData>();

        /// <summary>
        ///     Gets or sets the list of competition groups.
        /// </summary>
        public List<GroupData> CompetitionGroups { get; set; } = new List<GroupData>();

        /// <summary>
        ///     Gets or sets the list of shoot-offs, each containing a group of shots.
        /// </summary>
        public List<ShootOffShotsData> ShootOffShots { get; set; } = new List<ShootOffShotsData>();

        /// <summary>
        /// A list of list of totals for each group.
        /// </summary>
        public List<List<decimal>> GroupTotals { get; set; } = new List<List<decimal>>();

        /// <summary>
        /// A list of lists of totals represented as strings for each group.
        /// </summary>
        public List<List<string>> GroupTotalStrings { get; set; } = new List<List<string>>();

        /// <summary>
        /// A list of totals for each group.
        /// </summary>
        public List<decimal> Totals { get; set; } = new List<decimal>();

        /// <summary>
        /// A list of totals represented as strings for each group.
        /// </summary>
        public List<string> TotalStrings { get; set; } = new List<string>();

        /// <summary>
        ///     Gets or sets the last shot of the exercise
        /// </summary>
        public ArtemisShot LastShot { get; set; }

        /// <summary>
        ///     Gets or sets the number of innertens used
        /// </summary>
        public int NrOfInnertens { get; set; }

        /// <summary>
        ///     Gets or sets the name of the target position
        /// </summary>
        public string TargetPosition { get; set; } = string.Empty;

        /// <summary>
        /// The ID used to identify the physical target on the range.
        /// </summary>
        public int CurrentTargetIdent { get; set; } = -1;

        /// <summary>
        /// ID of the picture to be used for the target background in the GUI. This is
        /// determined by the target type of the target actually used in the exercise.
        /// </summary>
        public Guid CurrentTargetPictureId { get; set; } = Guid.Empty;

        /// <summary>
        ///     Gets or sets predicted total
        /// </summary>
        public decimal PredictedTotal { get; set; }

        /// <summary>
        ///     Gets or sets predicted total string
        /// </summary>
        public string PredictedTotalString { get; set; } = string.Empty;

        /// <summary>
        ///     UseInnerTens, gets or sets if innertens should be shown and used
        /// </summary>
        public bool UseInnerTens { get; set; }

        /// <summary>
        ///     Gets or sets the leaderpoint state
        /// </summary>
        public LeaderPointState LeaderPointState { get; set; }

        /// <inheritdoc />
        public override string FormatAsReadableString()
        {
            // Log text listing the shots of the group in progress: the last sighting group while
            // in sighting state, otherwise the last competition group.
            var result = "Name: " + ExerciseName + Environment.NewLine +
                         $"ExerciseState: {CurrentExerciseState}{Environment.NewLine}" +
                         "GroupTotals: " + FormatTotals() + Environment.NewLine +
                         "Total: " + TotalString + Environment.NewLine +
                         "CurrentShots: " + Environment.NewLine;
            if (CurrentExerciseState == ExerciseState.InSighting)
            {
                // In sighting state at least one sighting group must exist; Last() throws on an
                // empty list.
                SightingShots.Last().Shots.ForEach(x => result += "\t" + FormatShot(x) + Environment.NewLine);
            }
            else if (CompetitionGroups.Count > 0)
            {
                // The count check keeps an exercise with no competition groups from failing; it
                // then lists no shots.
                CompetitionGroups[CompetitionGroups.Count - 1].Shots.ForEach(x => result += "\t" + FormatShot(x) + Environment.NewLine);
            }

            return result;
        }

        // Helper method to format a shot
        private static string FormatShot(ArtemisShot shot)
        {
            return $"{shot.ShotNumber}{(shot.FireKind == FireKindEnum.ShotByShot ? "P" : string.Empty)} " +
                   $"{shot.FormatPrimaryScoreWithAppendices(false)} " +
                   $"x={shot.XCoordinateInM * 1000,7:F2}\ty={shot.YCoordinateInM * 1000,7:F2}";
        }

        private string FormatTotals()
        {
            var result = string.Empty;
            // Each group's total strings are joined with "/" and groups are separated by a space,
            // giving for example "98/98.7 97/97.9 ".
            GroupTotalStrings.ForEach(x => result += $"{string.Join("/", x)} ");
            return result;
        }

        /// <inheritdoc />
        public override string FormatAsSingleLineListStringWithoutRank()
        {
            var result = $"\t{FiringPoint}\t{UserSessionInformation.UserData.UserDisplayId}\t{UserSessionInformation.UserData.DisplayName}\t{UserSessionInformation.UserData.DisplayNation}";
            // One tab-separated column per group, its totals joined with "/".
            GroupTotalStrings.ForEach(x => result += $"\t{string.Join("/", x)}");
            result += $"\t{TotalString}\t{GetPrimaryAverage()}\t{CurrentExerciseState}";
            // A shoot-off is appended only when one has GroupIndex equal to the number of
            // competition groups, meaning it follows the last group. Its shots are written after a
            // colon using their first score.
            var shootoffInfo = ShootOffShots.FirstOrDefault(shotData => shotData.GroupIndex == CompetitionGroups.Count);
            if (shootoffInfo == null || !shootoffInfo.Shots.Any())
            {
                return result;
            }

            result += ":";
            shootoffInfo.Shots.ForEach(shot => result += " " + shot.Scores[0]);

            return result;
        }

        /// <inheritdoc />
        public override ExerciseViewData GetExerciseViewData(ITranslationService translationService)
        {
            var ret = new ExerciseViewData
            {
                ExerciseId = Id,
                SessionId = UserSessionInformation?.SessionId ?? Guid.Empty,
                ExerciseAssignmentId = ExerciseAssignmentId,
                ExerciseState = CurrentExerciseState,
                IsSighting = CurrentExerciseState == ExerciseState.InSighting,
                LaneNumber = FiringPoint,
                PracticeName = string.Empty,
                ShootName = ExerciseName,
                User = UserSessionInformation?.UserData,
                GroupTotals = GroupTotalStrings,
                PracticeTotals = new List<List<string>> { TotalStrings },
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
                CurrentPracticeIndex = 0,
                Comment = Comment
            };

            var targetView = new TargetViewData
            {
                Position = TargetPosition,
                TargetIdent = CurrentTargetIdent,
                TargetPictureId = CurrentTargetPictureId,
                Shots = new List<ShotViewData>()
            };

            // Picks the group to display: the last sighting group in sighting state, otherwise the
            // last competition group, and a shoot-off group overrides it whenever one exists.
            // With no sighting groups in sighting state, no group is shown.
            GroupData currentGroup = SightingShots.LastOrDefault();
            if (CurrentExerciseState != ExerciseState.InSighting)
            {
                currentGroup = CompetitionGroups.LastOrDefault();
                if (ShootOffShots.Count > 0)
                {
                    currentGroup = ShootOffShots.Last();
                }
            }

            // Null only when no competition groups exist and there is no shoot-off; the target
            // view then stays without shots.
            if (currentGroup != null)
            {
                targetView.Shots = currentGroup.Shots.Select(ShotViewData.ConvertFromArtemisShot).ToList();
                targetView.InfoLayerContributors = currentGroup.InfoLayerContributorMetaDataList;
                // The index is -1 when the shown group is a sighting or shoot-off group, because
                // only competition groups are searched.
                ret.CurrentGroupIndex = CompetitionGroups.FindIndex(x => x.Equals(currentGroup));
            }

            ret.ShotsInGroup = targetView.Shots;
            ret.TargetsViewData.Add(targetView);
            return ret;
        }

        /// <summary>
        ///     Method that returns the list of all competition shots.
        /// </summary>
        /// <returns> A list of all competition shots. </returns>
        public List<ArtemisShot> GetAllCompetitionShots()
        {
            // Dummy shots are left out of every shot list, so the counts reflect real shots only.
            return CompetitionGroups.SelectMany(group => group.Shots).Where(shot => !shot.IsDummyShot()).ToList();
        }

        /// <inheritdoc />
        public override List<ArtemisShot> GetAllShots()
        {
            var ret = new List<ArtemisShot>();

            // Sighting shots come first, followed by competition shots; shoot-off shots are never
            // included.
            ret.AddRange(GetAllSightingShots());
            ret.AddRange(GetAllCompetitionShots());

            return ret;
        }

        /// <summary>
        ///     Method that returns the list of all sighting shots.
        /// </summary>
        /// <returns> A list of all sighting shots. </returns>
        public List<ArtemisShot> GetAllSightingShots()
        {
            return SightingShots.SelectMany(sightingGroup => sightingGroup.Shots).Where(shot => !shot.IsDummyShot()).ToList();
        }

        /// <inheritdoc />
        public decimal
            GetPrimaryTotal()
        {
            if (!Totals.Any())
            {
                return 0.0m;
            }

            return Totals[0];
        }

        /// <inheritdoc />
        public decimal GetPrimaryAverage()
        {
            if (NrOfCompetitionShots <= 0)
            {
                return 0.0m;
            }

            return GetPrimaryTotal() / NrOfCompetitionShots;
        }

        /// <inheritdoc />
        public int GetNrOfInnertens()
        {
            return NrOfInnertens;
        }

        /// <inheritdoc />
        public bool UsesInnertens()
        {
            return UseInnerTens;
        }

        /// <inheritdoc />
        public int GetTotalNumberOfSeries()
        {
            return GroupTotals.Count;
        }

        /// <inheritdoc />
        public List<decimal> GetSeriesPrimaryTotals()
        {
            // Takes the first total of each group, so every inner list must be non-empty or this
            // throws.
            return GroupTotals.ConvertAll(groupTotal => groupTotal[0]);
        }
    }
}
