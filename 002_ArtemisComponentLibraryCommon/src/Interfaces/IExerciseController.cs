/*
 * Declares the exercise controller contract. Callers configure an exercise through the Setup and
 * Set methods, drive it with the stage, total and simulation calls, and learn of changes through
 * the events. State is read back through a few read-only properties, each paired with an event
 * that signals its change.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common.DataModels.Payload.Dialog;
using Hephaistos.Common.Interfaces;

namespace Artemis.ComponentLibrary.Common.Interfaces
{
    public interface IExerciseController : IHephaistosController
    {
        public event EventHandler ExerciseCommandItemsChanged;
        public event EventHandler ExerciseChanged;
        public event EventHandler ExerciseFinished;
        public event EventHandler ExerciseSuspended;
        /// <summary>
        /// Pairs with the ExerciseRemoteControlled property and the SetRemoteControlled method
        /// below.
        /// </summary>
        public event EventHandler<bool> ExerciseRemoteControlledChanged;

        public event EventHandler<int> RankChanged; 

        public event EventHandler UserInformationChanged;
        public event EventHandler NewUserSessionStarted;
        public event EventHandler<ArtemisShot> CrossShotDetected;

        /// <summary>
        /// InWeaponSelection and SelectableWeapons describe the selection this event announces. The
        /// weapons are keyed by string, while SetWeapon takes a Guid.
        /// </summary>
        public event EventHandler<bool> WeaponSelectionRequested;
        public bool InWeaponSelection { get; }
        public Dictionary<string, Weapon> SelectableWeapons { get; } 

        public event EventHandler<string> PrintStreamEvent;
        public event EventHandler<Guid> ManualPrintRequested;

        public event EventHandler ZoomRequested;
        public event EventHandler SuspendExerciseRequested;

        public event EventHandler<DialogSetupPayload> ExerciseDialogRequested;
        public event EventHandler ExerciseDialogCloseRequested;
        public UserSessionInformation CurrentUserSessionInformation { get; }
        public List<ExerciseCommandButtonAbstract> CurrentExerciseCommands { get; }
        public bool ExerciseRemoteControlled { get; }

        public void SetupProgram(string programDefinition);
        /// <summary>
        /// Overload of the method above that adds an assignment id; suspendable is false when
        /// omitted.
        /// </summary>
        public void SetupProgram(string programDefinition, Guid exerciseAssignmentId, bool suspendable = false);
        public void SetupFreeSeries(string targetDefinition);
        public void SetupFromBackup(string backupString);
        public void SubTotal();
        public void Total();
        public void GoToSighters();
        public void GoToCompetition();
        public void GoToNextStage();
        public void SetSimulationMode(bool active);
        public void SimulateSingleShot(); // demo shot for the user to get familiar
        public void SimulateMiss();
        public void SimulateCrossShot();

        /// <summary>
        /// setOnly is false when omitted.
        /// </summary>
        public void SetUserSession(UserSessionInformation sessionInformation, bool setOnly = false);
        public void ClearUserSession();
        public void SetPredefinedExercise(Guid exerciseId);
        public void SetPredefinedWeapon(Guid weaponId);
        public void SetRemoteControlled(bool active);
        /// <summary>
        /// The interval is given in whole seconds.
        /// </summary>
        public void SetContinousSimulationMode(bool active, int shotIntervalInS);
        public void SetWeapon(Guid id);
        public void Abort();
        /// <summary>
        /// The check is an async predicate, and when it is invoked and how its result is used is
        /// left to the implementation.
        /// </summary>
        public void SetReadyForNewExerciseCheck(Func<Task<bool>> check);
        public void SetRangeInformation(string rangeId, string rangeName);
        public void AddAdditionalConfigurationData(string key, string value);
    }
}
