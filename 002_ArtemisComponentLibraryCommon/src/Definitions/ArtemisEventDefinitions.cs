/*
 * Defines the string names used to address and type events, grouped into nested static classes by
 * area. Destinations holds short names built with nameof, while Types holds dotted names of the
 * form Artemis.Area.Name, and its nested classes mostly follow the middle part of the string.
 * Every member is const, so the values are copied into calling assemblies at compile time and a
 * changed string needs those assemblies rebuilt. Trailing comments on many constants name the
 * payload the event carries. Senders and receivers must agree on the string value, not on the
 * identifier.
 */
namespace Artemis.ComponentLibrary.Common.Definitions
{
    //enthaelt alle Ereignisnamen im Artemissystem
    public static class ArtemisEventDefinitions
    {
        /// <summary>
        /// nameof makes each value equal to its identifier, so Target yields "Target" and renaming
        /// an identifier also changes the string that is sent.
        /// </summary>
        public static class Destinations
        {
            public const string Target = nameof(Target);
            public const string Exercise = nameof(Exercise);
            public const string LaneTargetsContainer = nameof(LaneTargetsContainer);
            public const string ExerciseSequence = nameof(ExerciseSequence);
        }

        /// <summary>
        /// Names declared directly in Types have no area part, such as Artemis.SimulateShots, while
        /// the nested classes add one, such as Artemis.Exercise.Total.
        /// </summary>
        public static class Types
        {
            //toplevel aka allgemein
            public const string StartSimulationMode = "Artemis.StartSimulationMode";
            public const string StopSimulationMode = "Artemis.StopSimulationMode";
            public const string SimulateShots = "Artemis.SimulateShots";      //event enthält eine SimulateShotsEventPayload
            /// <summary>
            /// SimulateSingleShotCommand writes this same literal directly instead of referring to
            /// the constant, so both places must keep exactly this spelling.
            /// </summary>
            public const string SimulateSingleShot = "Artemis.SimulatSingleShot";
            public const string SimulateMiss = "Artemis.SimulateMiss";
            public const string SimulateCrossShot = "Artemis.SimulateCrossShot";
            public const string UserSessionStatusChanged = "Artemis.UserSessionStatusChanged";
            public const string SendBarcode = "Artemis.SendBarcode";
            public const string SetShotProcessingActive = "Artemis.SetShotProcessingActive";

            //artemis.exercise
            public static class Exercise
            {
                /// <summary>
                /// Events about a running exercise, where the nested class name matches the
                /// Exercise part of each value.
                /// </summary>
                public const string MissDetected = "Artemis.Exercise.MissDetected";
                public const string ChangeExerciseState = "Artemis.Exercise.ChangeExerciseState"; //enthaelt eine ExerciseStateChangePayload
                public const string ExerciseChanged = "Artemis.Exercise.ExerciseChanged"; //erhält eine ExerciseAddedPayload
                public const string ExerciseFinished = "Artemis.Exercise.ExerciseFinished"; //erhält eine ExerciseAddedPayload
                public const string SubTotal = "Artemis.Exercise.Subtotal";  //no payload
                public const string Total = "Artemis.Exercise.Total";  //no payload, nicht mehr verwendet, vermutlich ChangeExerciseState verwendet
                public const string SetShooter = "Artemis.Exercise.SetShooter"; //SetShooter
                public const string ChangeCommandDefinitions = "Artemis.Exercise.ChangeCommandDefinitions"; //List<ExerciseCommandButton>
                public const string SetRemoteControlled = "Artemis.Exercise.SetRemoteControlled";
                public const string ClearLastShot = "Artemis.Exercise.ClearLastShot";  //no payload
                public const string RankChanged = "Artemis.Exercise.RankChanged";
                public const string GoToNextStage = "Artemis.Exercise.GoToNextStage";  //StageBreak abgeschlossen, nächste beginnt
                public const string PauseExercise = "Artemis.Exercise.PauseExercise";  //pausiert die Übung, nur via Dialog fortsetzbar

                //types from Subdevices

                public const string InitiateExposure = "Artemis.Exercise.InitiateExposure";
                public const string TerminateExposure = "Artemis.Exercise.TerminateExposure";
                public const string InitiateWeaponSelection = "Artemis.Exercise.InitiateWeaponSelection";
                public const string WeaponSelected = "Artemis.Exercise.WeaponSelected";
                public const string ResendStateData = "Artemis.Exercise.ResendStateData";
                public const string ShowingShotsFinished = "Artemis.Exercise.ShowingShotsFinished";
                public const string PrintStreamData = "Artemis.Exercise.PrintStreamData";

                //jury knows
                public const string InsertZeroShot = "Artemis.Exercise.InsertZeroShot";  //no payload
                public const string FillSeriesWithZeros = "Artemis.Exercise.FillSeriesWithZeros";  //no payload
                public const string AllowableMalfunction = "Artemis.Exercise.AllowableMalfunction";
                public const string NonAllowableMalfunction = "Artemis.Exercise.NonAllowableMalfunction";
                public const string IgnoreLastSeries = "Artemis.Exercise.IgnoreLastSeries";
                public const string CalculateSeries = "Artemis.Exercise.CalculateSeries";

                public const string ReadyPositionViolation = "Artemis.Exercise.ReadyPositionViolation";

                public const string PrepareForNextSeries = "Artemis.Exercise.PrepareForNextSeries";
                public const string UpdateExerciseComment = "Artemis.Exercise.UpdateExerciseComment";
                public const string UpdateUserSpecificData = "Artemis.Exercise.UpdateUserSpecificData";  //enthaelt eine UserInformationUpdatePayload

                /// <summary>
                /// The four running-target events take no payload. The Target class has its own
                /// movement and speed events under the Artemis.Target prefix.
                /// </summary>
                public const string RunningTargetGo = "Artemis.Exercise.RunningTargetGo";  //no payload
                public const string RunningTargetRepeatRun = "Artemis.Exercise.RunningTargetRepeatRun"; //no payload
                public const string RunningTargetSpeedSlow = "Artemis.Exercise.RunningTargetSpeedSlow";  //no payload
                public const string RunningTargetSpeedFast = "Artemis.Exercise.RunningTargetSpeedFast"; //no payload
                /// <summary>
                /// PrintExerciseCommand and PrintExerciseLocalCommand send these two events with
                /// the exercise Guid, rendered by Guid.ToString, as payload.
                /// </summary>
                public const string ManualPrintRequested = "Artemis.Exercise.ManualPrintRequested"; //enthaelt eine exerciseId
                public const string ManualLocalPrintRequested = "Artemis.Exercise.ManualLocalPrintRequested"; //enthaelt eine exerciseId
                /// <summary>
                /// RepeatExerciseCommand sends this event with the definition Guid in string form.
                /// </summary>
                public const string RepeatExerciseRequested = "Artemis.Exercise.RepeatExerciseRequested"; //enthaelt eine ExerciseDefinitionId
                public const string ZoomRequested = "Artemis.Exercise.ZoomRequested"; //no payload
                public const string SuspendRequested = "Artemis.Exercise.SuspendRequested"; //no payload
                /// <summary>
                /// These three lifter events are the ones the TargetLifter command buttons emit,
                /// and each payload is an enum's ToString result, so renaming an enum member
                /// changes the payload text. They are separate from the Artemis.Target lifter
                /// events further down.
                /// </summary>
                public const string MoveLifterToPosition = "Artemis.Exercise.MoveLifterToPosition"; //enthaelt den string der Position
                public const string MoveLifterUp = "Artemis.Exercise.MoveLifterUp"; //enthaelt RelativeMoveAmountType
                public const string MoveLifterDown = "Artemis.Exercise.MoveLifterDown"; //enthaelt RelativeMoveAmountType
                /// <summary>
                /// These are request, result and close dialog events. IExerciseController has
                /// matching ExerciseDialogRequested and ExerciseDialogCloseRequested events.
                /// </summary>
                public const string ExerciseDialog = "Artemis.Exercise.ExerciseDialog";
                public const string ExerciseDialogResult = "Artemis.Exercise.ExerciseDialogResult";
                public const string ExerciseDialogClose = "Artemis.Exercise.ExerciseDialogClose";
                /// <summary>
                /// StartShootOffPayload and SetLeaderPointPayload in Models.EventPayloads have
                /// names matching these two events.
                /// </summary>
                public const string StartShootOff = "Artemis.Exercise.StartShootOff";
                public const string SetLeaderPoint = "Artemis.Exercise.SetLeaderPoint";

                public const string StartTimer = "Artemis.Exercise.StartTimer";
                public const string PauseTimer = "Artemis.Exercise.PauseTimer";



            }


            public static class ExerciseSequence
            {
                /// <summary>
                /// The two names match the SwitchToNextExercise method and the
                /// IsReadyForNextExercise property of IExerciseSequenceController.
                /// </summary>
                public const string SwitchToNextExercise = "Artemis.ExerciseSequence.SwitchToNextExercise";
                public const string ReadyForNextExercise = "Artemis.ExerciseSequence.ReadyForNextExercise";

            }


            public static class JuryEvents
            {
                /// <summary>
                /// This is not an event itself but the common prefix of every constant in this
                /// class, so checking whether an event type starts with it picks out all four jury
                /// events.
                /// </summary>
                public const string JuryEventIdentifier = "Artemis.JuryEvents.";

                //other events doesn direct interaction, but makes information visible to the jury
                public const string PotentialMalfunctionDetected = "Artemis.JuryEvents.PotentialMalfunctionDetected";    //no payload, presumable from Target/ExerciseItem
                public const string AdditionalShot = "Artemis.JuryEvents.AdditionalShot"; //no payload
                public const string CrossShot = "Artemis.JuryEvents.CrossShot"; //no payload
                public const string EmptySweepDetected = "Artemis.JuryEvents.EmptySweepDetected"; //no payload                
            }

            /// <summary>
            /// AddPenaltyToShotPayload, SetShotScorePayload and AddShotAtPositionPayload in
            /// Models.EventPayloads carry names matching three of these events.
            /// </summary>
            public static class ScoreModeration
            {
                public const string AddPenaltyToShot = "Artemis.ScoreModeration.AddPenaltyToShot";
                public const string RemovePenalty = "Artemis.ScoreModeration.AddPenalty";
                public const string SetShotScore = "Artemis.ScoreModeration.SetShotScore";
                public const string ResetManualShotScore = "Artemis.ScoreModeration.ResetManualShotScore";
                public const string DeleteShot = "Artemis.ScoreModeration.DeleteShot";
                public const string AddShotAtPosition = "Artemis.ScoreModeration.AddShotAtPosition";
            }


            /// <summary>
            /// Events handled at the level of one target, all prefixed Artemis.Target.
            /// </summary>
            public static class Target
            {
                // artemis.target.x 
                public const string CrossShotReceived = "Artemis.Target.CrossShotReceived";
                public const string ShotReceived = "Artemis.Target.ShotReceived";
                /// <summary>
                /// PopUp and PopDown form a pair, as do ExpandToBay and CollapseToSingleTarget
                /// below.
                /// </summary>
                public const string PopUp = "Artemis.Target.PopUp";
                public const string PopDown = "Artemis.Target.PopDown";
                public const string TargetHiderAnimation = "Artemis.Target.TargetHiderAnimation";
                public const string SetTargetEffectGeneratorConfiguration = "Artemis.Target.SetTargetEffectGeneratorConfiguration"; //enthaelt eine DisappearanceConfiguration
                public const string LightSignalChanged = "Artemis.Target.LightSignalChanged";
                public const string ExpandToBay = "Artemis.Target.ExpandToBay"; //no payload
                public const string CollapseToSingleTarget = "Artemis.Target.CollapseToSingleTarget"; //no payload
                public const string TreatRicochetLikeMiss = "Artemis.Target.TreatRicochetLikeMiss";
                public const string ChangeTargetDefinition = "Artemis.Target.ChangeTargetDefinition";
                public const string MoveLeft = "Artemis.Target.MoveLeft";
                public const string MoveRight = "Artemis.Target.MoveRight";
                public const string MoveCenter = "Artemis.Target.MoveCenter";
                public const string SetSpeed = "Artemis.Target.SetSpeed";
                public const string RunningTargetSweepDuration = "Artemis.Target.RunningTargetSweepDuration"; //Payload TimeSpan
                /// <summary>
                /// These mirror the lifter events in the Exercise class under a different prefix,
                /// so a listener for one set does not receive the other.
                /// </summary>
                public const string MoveLifterToPosition = "Artemis.Target.MoveLifterToPosition";
                public const string MoveLifterUp = "Artemis.Target.MoveLifterUp";
                public const string MoveLifterDown = "Artemis.Target.MoveLifterDown";
            }

            /// <summary>
            /// SetupTargetPayload, with a target position string and a target definition string,
            /// matches SetupTargets by name.
            /// </summary>
            public static class TargetContainer
            {
                public const string SetupTargets = "Artemis.TargetContainer.SetupTargets";
                public const string StopTargets = "Artemis.TargetContainer.StopTargets";
                public const string FinalizeTargets = "Artemis.TargetContainer.FinalizeTargets";
            }
        }
    }
}
