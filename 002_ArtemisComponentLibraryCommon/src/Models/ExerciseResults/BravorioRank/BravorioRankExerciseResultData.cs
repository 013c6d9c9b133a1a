/*
 * Turns a stored list of shots into screen data for one target at a time. ShotGroup entries cut
 * the shots into slices. The override finds the slice that holds the highest-numbered shot, or
 * else takes the last slice, and passes that slice's start, count and picture to the paged
 * overload. The paged overload sorts the shots by ShotNumber, cuts out that slice and copies the
 * inherited exercise fields into the result.
 */
using Artemis.Common.DataModels.ViewModels;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Telvedor.Services.LanguagesAndTranslation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.BravorioRank
{
    public class BravorioRankExerciseResultData : ExerciseResultData
    {
        public Guid AthleteRunningId { get; set; }
        public AthleteIdentifier AthleteIdentifier { get; set; }
        public Guid ExerciseId { get; set; }
        /// <summary>
        /// Slices are read by position after sorting on ShotNumber, not by the list's stored order.
        /// </summary>
        public List<ShotViewData> ShotViewDatas { get; set; }
        public List<ShotGroup> ShotGroups { get; set; }
        public List<string> SeriesTotalDisplaystring { get; set; }

        /// <summary>
        /// Negative values are rejected before sorting. For example, startindex 10 and
        /// numberofshots 5 give the 11th to 15th shots by ShotNumber. A page that runs past the end
        /// is shorter. A count of zero, or a start beyond the end, yields an empty
        /// ExerciseViewData.
        /// </summary>
        public ExerciseViewData GetExerciseViewData(int startindex, int numberofshots, Guid targetpictureguid)
        {
            if (startindex < 0)
                throw new ArgumentException("startindex does not match");

            if (numberofshots < 0)
                throw new ArgumentException("number of shots does not match");

            var newShotViewDatas = ShotViewDatas.OrderBy(s => s.ShotNumber).Skip(startindex).Take(numberofshots).ToList();

            // The highest-numbered shot on the page becomes the selected shot.
            var selectedShotView = newShotViewDatas.LastOrDefault();
            if (selectedShotView == null)
                return new ExerciseViewData();

            var shotsInGroup = new List<ShotViewData>();
            foreach (var shotViewData in newShotViewDatas)
            {
                shotsInGroup.Add(shotViewData);
            }

            // ShotsInGroup and the single target's Shots point to the same list object, so a later
            // change to one shows in the other.
            var targetsViewData = new TargetViewData
            {
                Shots = shotsInGroup,
                TargetPictureId = targetpictureguid,
            };

            var targetsViewDataList = new List<TargetViewData>
            {
                targetsViewData
            };

            var exerciseViewData = new ExerciseViewData
            {
                ExerciseId = ExerciseId,
                ExerciseAssignmentId = ExerciseAssignmentId,
                Rank = Rank.ToString(),
                PracticeName = String.Empty,
                ShootName = ExerciseName,

                RangeId = RangeId,
                RangeName = RangeName,
                LanguageIdentifier = LanguageIdentifier,
                TimeZone = TimeZone,

                User = UserSessionInformation?.UserData,

                DisplayTotalString = TotalString,

                TargetsViewData = targetsViewDataList,

                ShotsInGroup = shotsInGroup,

                ExerciseEmpty = ExerciseEmpty,
                ExerciseProgress = ExerciseProgress,
                TimerViewData = TimerViewData,
                SelectedShot = selectedShotView,

                Comment = Comment,
                LaneNumber = FiringPoint,
                FaceSelector = FaceSelector,
                FaceSpecificData = FaceSpecificData,
            };

            return exerciseViewData;
        }

        public override ExerciseViewData GetExerciseViewData(ITranslationService translationService)
        {
            if (ShotGroups == null || !ShotGroups.Any())
            {
                return new ExerciseViewData();
            }

            var selectedShotView = ShotViewDatas.OrderBy(s => s.ShotNumber).LastOrDefault();
            if (selectedShotView == null)
            {
                return new ExerciseViewData();
            }

            foreach (var shotGroup in ShotGroups)
            {
                var lastIndex = shotGroup.StartIndex + shotGroup.NumberOfShots;
                // ShotNumber is matched as one past the slice's zero-based start. StartIndex 10
                // with NumberOfShots 10 catches shot numbers 11 to 20. These are the shots that
                // Skip(10).Take(10) reaches when the numbers run from 1 without gaps.
                if (selectedShotView.ShotNumber > shotGroup.StartIndex && selectedShotView.ShotNumber <= lastIndex)
                {
                    return GetExerciseViewData(shotGroup.StartIndex, shotGroup.NumberOfShots, shotGroup.TargetPictureId);
                }
            }

            // When no slice holds the latest shot, the last slice is shown.
            var lastGroup = ShotGroups.Last();
            return GetExerciseViewData(lastGroup.StartIndex, lastGroup.NumberOfShots, lastGroup.TargetPictureId);
        }
    }
}
