using Artemis.Common.DataModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common.DataModels.Payload.Dialog;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Hephaistos.Common.Models;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Artemis.RemoteControl.Client.AthleteMonitor
{
    /// <summary>
    /// Inherits exercise view data, print stream and cross shot events, adding session, weapon,
    /// dialog, error and setup configuration handling.
    /// </summary>
    public interface IAthleteMonitorClient : IExerciseControllerClient, IDisposable
    {
        event EventHandler<List<ExerciseCommandButtonAbstract>> ExerciseCommandItemsChanged;
        event EventHandler<UserSessionInformation> UserSessionInformationChanged;
        event EventHandler ExerciseFinished;
        event EventHandler<ArtemisShot> MissDetected;
        event EventHandler<bool> WeaponSelectionRequested;
        event EventHandler<AthleteMonitorSetupConfigurationSettingsContract> CurrentSetupConfigurationSettingsChanged;
        event EventHandler<HephaistosError> ErrorRaised;
        /// <summary>
        /// The argument is the lane number after a connection change.
        /// </summary>
        event EventHandler<int> LaneConnectionChanged;
        event EventHandler<bool> HardwareConnectionStatusChanged;
        event EventHandler<DialogSetupPayload> ExerciseDialogRequested;
        event EventHandler ExerciseDialogCloseRequested;
        event EventHandler<bool> JuryCallStatusChanged;

        /// <summary>
        /// Waits (only once) for all clients to be initialized. This will block until init is ready so no 'isInitialized' checks are needed.
        /// </summary>
        Task Initialization { get; }

        /// <summary>
        /// The current connection status with the client hardware, i.e. lane computer, Winmag PC etc.
        /// </summary>
        bool ClientHardwareConnected { get; }
        UserSessionInformation CurrentUserSessionInformation { get; }
        List<ExerciseCommandButtonAbstract> CurrentExerciseCommands { get; }

        /// <summary>
        /// The current lane number. Note that this call will block until the first init of shooter module and hardware has been done. Only applicable if online mode active. Self evaluation return -1.
        /// </summary>
        int Lane { get; }

        /// <summary>
        /// The settings are currently not provided by the service message but instead by the provided files.
        /// </summary>
        AthleteMonitorSetupConfigurationSettingsContract CurrentSetupConfigurationSettings { get; }
        List<HephaistosError> CurrentErrors { get; }
        bool InWeaponSelection { get; }
        bool InExerciseDialogStepProcessing { get; }
        bool JuryCallActivated { get; }

        /// <summary>
        /// The key is used to determine the 'back' of the respective weapon type.
        /// </summary>
        Dictionary<string, Weapon> SelectableWeapons { get; }

        /// <summary>
        /// Restarts the automatic logout countdown that applies while no exercise is active.
        /// </summary>
        void ResetLogoutTimerNoExcercise();
        void ClearCurrentErrors();

        /// <summary>
        /// Execute a command only very rarely used now, driven by remote only. It is otherwise used when the local winmag is directly connected but winmag is not adopted.
        /// </summary>
        /// <param name="command"></param>
        void ExecuteCommand(ExerciseCommandButtonAbstract command);

        void SetupProgram(string programDefinition);
        /// <summary>
        /// The assignment id links the exercise to its external assignment; suspendable only marks
        /// whether it may later be resumed by result id.
        /// </summary>
        void SetupProgram(string programDefinition, Guid exerciseAssignmentId, bool suspendable = false);
        /// <summary>
        /// Takes the exercise result id of the suspended run, not the assignment id used to set it
        /// up.
        /// </summary>
        void ResumeSuspendedProgram(Guid exerciseResultId);

        void SelectWeapon(Guid weaponId);

        /// <summary>
        /// Answers the dialog announced by ExerciseDialogRequested.
        /// </summary>
        void SetDialogResult(DialogResultPayload dialogResult);

        void Abort();

        #region Setters

        void SetPredefinedExercise(Guid exerciseId);
        void ClearPredefinedExercise();
        void SetPredefinedWeapon(Guid weaponGuid);
        void ClearPredefinedWeapon();
        void SetRemoteControlled(bool active);
        void SetSimulationFunctionality(bool active);
        void SetDemoShotFunctionality(bool active);
        void SetLoginAsGuestAllowed(bool active);
        void SetLoginRemoteControlled(bool active);
        void SetShotSensorEnabled(bool active);
        /// <summary>
        /// Timeout is given in seconds.
        /// </summary>
        void SetAutomaticLogoutTimeoutIfNoActiveExercise(int timeoutInS);
        void SetAutomaticLogoutTimeoutIfInactiveDuringExercise(int timeoutInS);

        /// <summary>
        /// Passes only the changes to apply; the resulting settings arrive through
        /// CurrentSetupConfigurationSettingsChanged.
        /// </summary>
        void UpdateCurrentSetupConfigurationSettings(AthleteMonitorSetupConfigurationSettingsContract changes);
        void ResetSetupConfigurationSettingsToFactoryDefaults();
        #endregion Setters
    }
}
