/*
 * Holds a whole shoot as practices made of groups of shots, with shoot-level totals, and turns it
 * into one screen model. The view always describes the last practice and that practice's last
 * group. Practice and shoot totals are copied as lists. For a Deferred group, hidden shots are
 * replaced by dummies and their scores are taken off those copies, leaving the stored totals
 * unchanged. Legacy results fill a missing or default user from LegacyFirerInformation.
 * GetAllShots flattens every group, and the primary total and average read the first stored total.
 */
using Artemis.Common;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Hephaistos.Common.ResultData;
using Telvedor.Services.LanguagesAndTranslation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.ShootPracticeGroup
{
    public class ShootPracticeGroupExerciseResultData : ExerciseResultData, IPrimaryTotal
    {
        /// <summary>
        /// Becomes the selected shot, unless a Deferred group picks another.
        /// </summary>
        public ArtemisShot LastShot { get; set; }
        /// <summary>
        /// Index i matches index i of each shot's ScoreObjects, and index 0 is the primary total.
        /// </summary>
        public List<decimal> Totals { get; set; } = new List<decimal>();
        public List<string> DisplayTotalStrings { get; set; } = new List<string>();
        public List<PracticeResultData> Practices { get; set; } = new List<PracticeResultData>();
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();
        public LegacyFirerInformation LegacyFirerInformation { get; set; } = new LegacyFirerInformation();
        public DateTimeOffset LegacyShootLogEventStartTime { get; set; } = DateTimeOffset.MinValue;
        public int NrOfInnerTens { get; set; } = 0;

        public bool IsLegacy { get; set; }

        /// <summary>
        /// Builds screen data for the current practice and group. For Deferred groups, shots after
        /// ShowIndex are hidden, and their scores are taken off every total shown.
        /// </summary>
        public override ExerciseViewData GetExerciseViewData(ITranslationService translationService)
        {
            // PracticeTotals and ShootTotal are copied with ToList so the Deferred branch can
            // overwrite entries without changing DisplayTotalStrings. The two index fields stay 0
            // when no practice or group exists.
            var returnedExerciseViewData = new ExerciseViewData
            {
                ExerciseId = Id,
                SessionId = UserSessionInformation?.SessionId ?? Guid.Empty,
                ExerciseAssignmentId = ExerciseAssignmentId,
                ExerciseState = CurrentExerciseState,
                LaneNumber = FiringPoint,
                PracticeName = string.Empty,
                ShootName = ExerciseName,
                PracticeTotals = Practices.Select(practice => practice.DisplayTotalStrings.ToList()).ToList(),
                User = UserSessionInformation?.UserData,
                ShootTotal = DisplayTotalStrings.ToList(),
                RangeId = RangeId,
                RangeName = RangeName,
                LanguageIdentifier = LanguageIdentifier,
                TimeZone = TimeZone,
                Rank = Rank.ToString(),
                SelectedShot = ShotViewData.ConvertFromArtemisShot(LastShot),
                ShootTotalWithoutInnerten = DisplayTotalStrings.Count > 0 ? DisplayTotalStrings[0] : string.Empty,
                DisplayTotalString = TotalString,
                NrOfInnerTens = NrOfInnerTens,
                FaceSelector = FaceSelector,
                FaceSpecificData = FaceSpecificData,
                ExerciseEmpty = ExerciseEmpty,
                ExerciseProgress = ExerciseProgress,
                TimerViewData = TimerViewData,
                CurrentGroupIndex = 0,
                CurrentPracticeIndex = 0,
                Comment = Comment,
            };

            if (IsLegacy)
            {
                // Only a missing or default user is replaced. When User is the session's own
                // object, these writes change that object as well.
                if (returnedExerciseViewData.User == null || returnedExerciseViewData.User.IsDefaultUser)
                {
                    if (returnedExerciseViewData.User == null)
                    {
                        returnedExerciseViewData.User = new UserDataModel { IsDefaultUser = true };
                    }
                    returnedExerciseViewData.User.UserDisplayId = LegacyFirerInformation.FirerId.ToString();
                    returnedExerciseViewData.User.DisplayName = LegacyFirerInformation.DisplayName;
                    returnedExerciseViewData.User.DisplayNation = LegacyFirerInformation.DisplayNation;
                }
            }

            // The last practice, and below it the last group, are taken as the ones in progress.
            PracticeResultData currentPractice = Practices.LastOrDefault();
            if (currentPractice == null)
            {
                // With no practices, the view still gets one empty target but skips all parameter
                // results.
                returnedExerciseViewData.TargetsViewData.Add(new TargetViewData { });
                return returnedExerciseViewData;
            }

            returnedExerciseViewData.PracticeName = currentPractice.PracticeName;
            // FindIndex with Equals gives the first position that holds an object equal to the
            // last practice.
            returnedExerciseViewData.CurrentPracticeIndex = Practices.FindIndex(x => x.Equals(currentPractice));

            // Sighters groups are left out, so the last entry belongs to the last scored group.
            returnedExerciseViewData.GroupTotals = currentPractice.Groups.Where(group => group.FireKind != FireKindEnum.Sighters).Select(group => group.DisplayTotalStrings.ToList()).ToList();

            GroupResultData currentGroup = currentPractice.Groups.LastOrDefault();
            if (currentGroup != null)
            {
                returnedExerciseViewData.IsSighting = currentGroup.FireKind == FireKindEnum.Sighters;

                List<ShotViewData> currentGroupShots = currentGroup.Shots.Select(ShotViewData.ConvertFromArtemisShot).ToList();

                returnedExerciseViewData.CurrentGroupIndex = currentPractice.Groups.FindIndex(x => x.Equals(currentGroup));
                // Groups that are not Deferred show every shot as it is.
                if (currentGroup.FireKind != FireKindEnum.Deferred)
                {
                    returnedExerciseViewData.ShotsInGroup = currentGroupShots;
                }
                else
                {
                    // Shots 0 to ShowIndex are shown. ShowIndex -1 shows none, and a ShowIndex
                    // past the end shows all.
                    for (int i = 0; i <= currentGroup.ShowIndex && i < currentGroupShots.Count; i++)
                    {
                        returnedExerciseViewData.ShotsInGroup.Add(currentGroupShots[i]);
                    }

                    List<decimal> scoreOffsets = new List<decimal>();
                    ArtemisShot regularShot = currentGroup.Shots.LastOrDefault();
                    if (regularShot != null)
                    {
                        // Starts with one zero offset per score of the last shot. The inner loop
                        // adds more offsets if a hidden shot carries more ScoreObjects.
                        regularShot.Scores.ForEach(x => scoreOffsets.Add(0.0m));
                        // Worked example: shots scoring 10, 9 and 8 with ShowIndex 0 leave the
                        // first shot shown and the other two as dummies, which gives an offset of
                        // 17 for the first score.
                        for (int i = currentGroup.ShowIndex + 1; i < currentGroup.Shots.Count; i++) //普通に表示しない分のスコアを差し引いたオブジェクトを返す
                        {
                            regularShot = currentGroup.Shots[i];
                            for (int scoreObjectsIndex = 0; scoreObjectsIndex < regularShot.ScoreObjects.Count; scoreObjectsIndex++)
                            {
                                if (scoreOffsets.Count <= scoreObjectsIndex)
                                {
                                    scoreOffsets.Add(0.0m);
                                }
                                scoreOffsets[scoreObjectsIndex] += regularShot.ScoreObjects[scoreObjectsIndex].Value;
                            }
                            returnedExerciseViewData.ShotsInGroup.Add(ShotViewData.CreateDummyShot(regularShot));
                        }
                        // After the loop, regularShot is the group's last shot in every case, so
                        // its ScoreObjects set how many totals are rewritten and in which formats.
                        // In the example, a group total of 27 shows as 10 and a shoot total of 95
                        // shows as 78. With no hidden shots, the offsets are zero and the totals
                        // are only reformatted.
                        for (int scoreObjectsIndex = 0; scoreObjectsIndex < regularShot.ScoreObjects.Count; scoreObjectsIndex++) //GroupTotals
                        {
                            ScoreFormatEnum scoreFormatEnum = regularShot.ScoreObjects[scoreObjectsIndex].ScoreFormat;

                            // GroupTotals.Last() is this group's entry, because a Deferred group
                            // is not a Sighters group.
                            returnedExerciseViewData.GroupTotals.Last()[scoreObjectsIndex] = ScoreFormater.FormatScore(currentGroup.Totals[scoreObjectsIndex] - scoreOffsets[scoreObjectsIndex], scoreFormatEnum);
                            returnedExerciseViewData.PracticeTotals.Last()[scoreObjectsIndex] = ScoreFormater.FormatScore(Practices.Last().Totals[scoreObjectsIndex] - scoreOffsets[scoreObjectsIndex], scoreFormatEnum);
                            returnedExerciseViewData.ShootTotal[scoreObjectsIndex] = ScoreFormater.FormatScore(Totals[scoreObjectsIndex] - scoreOffsets[scoreObjectsIndex], scoreFormatEnum);
                        }
                        // The headline total follows the reduced primary total only when hidden
                        // shots changed it.
                        if (scoreOffsets.Count > 0 && scoreOffsets[0] != 0.0m)
                        {
                            returnedExerciseViewData.DisplayTotalString = returnedExerciseViewData.ShootTotal[0];
                        }
                        // The selected shot becomes the last entry, which can be a dummy. A
                        // Canceled exercise keeps LastShot.
                        if (CurrentExerciseState != ExerciseState.Canceled)
                        {
                            returnedExerciseViewData.SelectedShot = returnedExerciseViewData.ShotsInGroup.Last();
                        }
                    }
                }

                // The target and the view share the ShotsInGroup list.
                TargetViewData targetsViewData = new TargetViewData
                {
                    InfoLayerContributors = currentGroup.InfoLayerContributorMetaDataList,
                    Shots = returnedExerciseViewData.ShotsInGroup,
                    TargetIdent = currentGroup.TargetIdent,
                    TargetPictureId = currentGroup.TargetPictureId,
                };

                // Group-level results go on the target, and null or empty strings are dropped.
                foreach (var result in currentGroup.ParameterResults)
                {
                    var resultString = result.ToResultString(translationService);
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        targetsViewData.ParameterResultStrings.Add(resultString);
                    }
                }

                returnedExerciseViewData.TargetsViewData.Add(targetsViewData);
            }
            else
            {
                //とりあえずTargetは一つであることを想定
                returnedExerciseViewData.TargetsViewData.Add(new TargetViewData { });
            }

            //ExerciseResultParameters
            foreach (var result in ParameterResults)
            {
                var resultString = result.ToResultString(translationService);
                if (!string.IsNullOrEmpty(resultString))
                {
                    returnedExerciseViewData.ParameterResultStrings.Add(resultString);
                }
            }

            // Practice-level results follow the exercise-level ones, and only the current practice
            // adds any.
            foreach (var result in currentPractice.ParameterResults)
            {
                var resultString = result.ToResultString(translationService);
                if (!string.IsNullOrEmpty(resultString))
                {
                    returnedExerciseViewData.ParameterResultStrings.Add(resultString);
                }
            }

            return returnedExerciseViewData;
        }

        public override List<ArtemisShot> GetAllShots()
        {
            // Shots come out practice by practice and group by group, with sighters included.
            var allShots = new List<ArtemisShot>();
            foreach (var currentPractice in Practices)
            {
                foreach (var currentGroup in currentPractice.Groups)
                {
                    allShots.AddRange(currentGroup.Shots);
                }
            }

            return allShots;
        }

        /// <summary>
        /// Returns the stored first total, with no Deferred reduction applied.
        /// </summary>
        public decimal GetPrimaryTotal()
        {
            if (!Totals.Any())
            {
                return 0.0m;
            }

            return Totals[0];
        }

        public decimal GetPrimaryAverage()
        {
            // The guard stops decimal division by zero from throwing. For example, a total of 95
            // over 10 shots gives 9.5.
            if (NrOfCompetitionShots <= 0)
                return 0.0m;

            return GetPrimaryTotal() / NrOfCompetitionShots;
        }
    }

    /// <summary>
    /// Firer details that are read only when IsLegacy is set and the user is missing or default.
    /// </summary>
    public class LegacyFirerInformation
    {
        public uint FirerId { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNation { get; set; }
    }
}
