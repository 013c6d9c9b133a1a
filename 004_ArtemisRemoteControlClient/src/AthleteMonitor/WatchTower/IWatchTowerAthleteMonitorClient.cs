using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using static Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary.AthleteMonitorStatusDefinitions;
using Hephaistos.Common.Models;
using RangeDevices.Common.DeviceInterfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Artemis.RemoteControl.Client.AthleteMonitor.WatchTower
{
    /// <summary>
    /// Remote view of one athlete monitor; unlike IAthleteMonitorClient it does not extend
    /// IExerciseControllerClient, so view data changes arrive as a string.
    /// </summary>
    public interface IWatchTowerAthleteMonitorClient : IDisposable
    {
        event EventHandler<List<ExerciseCommandButtonAbstract>> ExerciseCommandItemsChanged;
        event EventHandler ExerciseChanged;
        event EventHandler ExerciseFinished;
        /// <summary>
        /// The payload is a string here, while CurrentExerciseViewData is typed.
        /// </summary>
        event EventHandler<string> ExerciseViewDataChanged;
        event EventHandler<UserSessionInformation> UserSessionInformationChanged;
        event EventHandler<ArtemisShot> CrossShotDetected;
        event EventHandler<ArtemisShot> MissDetected;
        event EventHandler<bool> WeaponSelectionRequested;
        event EventHandler<AthleteMonitorSetupConfigurationSettingsContract> CurrentSetupConfigurationSettingsChanged;
        event EventHandler<bool> ConnectionStatusChanged;
        /// <summary>
        /// Carries the startup time that LastStartupTime also exposes.
        /// </summary>
        event EventHandler<DateTimeOffset> StartupDetected;
        event EventHandler<HephaistosError> ErrorRaised;
        event EventHandler<ExerciseSpecialEvent> JuryEventFired;
        event EventHandler<List<CurrentlyDisplayedError>> CurrentlyDisplayedErrorsChanged;
        event EventHandler<bool> JuryCallStatusChanged;


        /// <summary>
        /// The current connection status.
        /// </summary>
        bool ClientConnected { get; }
        UserSessionInformation CurrentUserSessionInformation { get; }
        List<ExerciseCommandButtonAbstract> CurrentExerciseCommands { get; }

        /// <summary>
        /// The exercise view data of the current exercise. Only if an exercise is currenlty active else that will be null.
        /// </summary>
        ExerciseViewData CurrentExerciseViewData { get; }

        /// <summary>
        /// UNIX time of the last startup by AM.
        /// </summary>
        DateTimeOffset LastStartupTime { get; }

        /// <summary>
        /// The lane number. If 0 then the lane number is not yet known by the communication system.
        /// </summary>
        int Lane { get; }

        /// <summary>
        /// The serial number of the AM.
        /// </summary>
        string SerialNumber { get; }

        AthleteMonitorSetupConfigurationSettingsContract CurrentSetupConfigurationSettings { get; }
        List<CurrentlyDisplayedError> CurrentlyDisplayedErrors { get; }
        bool JuryCallActivated { get; }
        bool InWeaponSelection { get; }


        /// <summary>
        /// The key is used to determine the 'back' of the respective weapon type.
        /// </summary>
        Dictionary<string, Weapon> SelectableWeapons { get; }


        ILaneDeviceContainer LaneDeviceContainer { get; }


        /// <summary>
        /// Creates the connection.
        /// </summary>
        void Connect();

        /// <summary>
        /// Execute a command only very rarely used now, driven by remote only. It is otherwise used when the local winmag is directly connected but winmag is not adopted.
        /// </summary>
        /// <param name="command"></param>
        void ExecuteCommand(ExerciseCommandButtonAbstract command);

        /// <summary>
        /// Executes a command on the remote lane computer side.
        /// </summary>
        /// <param name="command">The command to be executed.</param>
        /// <returns>A task with the internal success code. Code is Failed when the lane is not connected or transmission via mqtt broker fails.</returns>
        /// <remarks>
        /// Timeout is 60s.
        /// </remarks>
        Task<SuccessCodeType> ExecuteCommandAsync(ExerciseCommandButtonAbstract command);

        /// <summary>
        /// Starts the user session and sets up the exercise in one transaction, which
        /// SetupExerciseAsync alone cannot do without an active session.
        /// </summary>
        Task<AthleteMonitorClientTransactionResult> SetSessionAndExerciseAsync(UserDataModel user, string exerciseDefinition, Guid assignmentId, CancellationToken cancellationToken, bool suspendable = false);

        /// <summary>
        /// Sets a new exercise on remote AM.
        /// Note: User session must be active.
        /// </summary>
        /// <param name="exerciseDefinition">The new exercise definition.</param>
        /// <param name="assignmentId">The new assignment id, relevant for exercises with an external source especially md.</param>
        /// <returns>A task with the internal success code. Code is Failed when the lane is not connected/available or when no user session is active.</returns>
        /// <remarks>
        /// Timeout is 60s.
        /// </remarks>
        Task<AthleteMonitorClientTransactionResult> SetupExerciseAsync(string exerciseDefinition, Guid assignmentId, bool suspendable = false);

        /// <summary>
        /// The cancellation token lets a caller stop waiting for the session start.
        /// </summary>
        Task<AthleteMonitorClientTransactionResult> StartSessionAsync(UserDataModel user, CancellationToken cancellationToken);

        Task<AthleteMonitorClientTransactionResult> StopSessionAsync();

        Task<AthleteMonitorClientTransactionResult> AbortExerciseAsync();

        /// <summary>
        /// Tags the exercise already running with a correlation id; it does not set up a new
        /// exercise.
        /// </summary>
        Task<AthleteMonitorClientTransactionResult> SetCorrelationIdOfRunningExerciseAsync(Guid correlationId, CancellationToken cancellationToken);


        #region Led Line methods
        /// <summary>
        /// Check this before calling ExecutePaperFeed.
        /// </summary>
        bool SupportsPaperFeedFunction();
        /// <summary>
        /// The argument is the number of times to feed the paper.
        /// </summary>
        bool ExecutePaperFeed(int numberOfTimes);
        /// <summary>
        /// Synchronous counterpart of AbortExerciseAsync, without a result code.
        /// </summary>
        void AbortExercise();
        #endregion Led Line methods

        #region backwards compatibility / collections methods


        void LoadFromBackup(string exerciseData);
        void StartAnimation();
        void SimulateDemoShot();

        void GoToNextGroup();
        #endregion backwards compatibility / collections methods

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
        /// Seconds, with 0 meaning the timeout is off, as the parameter name states.
        /// </summary>
        void SetAutomaticLogoutTimeoutIfNoActiveExercise(int timeoutInSor0ifInactive);
        /// <summary>
        /// Seconds, with 0 meaning the timeout is off, as the parameter name states.
        /// </summary>
        void SetAutomaticLogoutTimeoutIfInactiveDuringExercise(int timeoutInSor0ifInactive);
        void ResetSetupConfigurationSettingsToFactoryDefaults();
        void UpdateCurrentSetupConfigurationSettings(AthleteMonitorSetupConfigurationSettingsContract changes);
        #endregion Setters


        #region Editing

        /// <summary>
        /// Adds a penalty, validation of penalty values performed in AM.
        /// </summary>
        /// <param name="shotId"></param>
        /// <param name="penalty"></param>
        /// <returns></returns>
        Task<SuccessCodeType> AddPenaltyToShot(Guid shotId, PenaltyModel penalty);

        /// <summary>
        /// Takes the penalty id, not the id of the shot that carries it.
        /// </summary>
        Task<SuccessCodeType> RemovePenalty(Guid penaltyId);

        /// <summary>
        /// Changes the score of a shot. Shot based method.
        /// </summary>
        /// <param name="shotId"></param>
        /// <param name="scoreValue">The score value (not the hit arc approximation). If this value is less than zero or greater than the original shot/shot group score (or its absolute) then the method will not perform the operation and return rejectedNotAllowed.
        /// The score will always be tagged as manual score if set here.</param>
        /// <returns></returns>
        Task<SuccessCodeType> SetShotScore(Guid shotId, decimal scoreValue);

        /// <summary>
        /// Resets the shot score to what it was before if it was marked as manual score. No effects on shot groups. The reverted score must always be positive or zero.
        /// </summary>
        /// <param name="shotId"></param>
        /// <returns></returns>
        Task<SuccessCodeType> ResetManualShotScore(Guid shotId);

        /// <summary>
        /// Cannot delete scores.
        /// </summary>
        /// <param name="shotId"></param>
        /// <returns></returns>
        Task<SuccessCodeType> DeleteShot(Guid shotId);

        /// <summary>
        /// Adds a shot at the given position.
        /// </summary>
        /// <param name="shotNumber">The shot number to which the new shot should have.</param>
        /// <param name="shotOrSpecialEventId">This is either a special event code or a shot id. Type depends on <paramref name="fromSpecialEvent"/>.</param>
        /// <returns></returns>
        Task<SuccessCodeType> AddShotAtPosition(int shotNumber, Guid shotOrSpecialEventId, bool fromSpecialEvent);

        #endregion Editing
    }
}
