using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common.DataModels.Payload.Dialog;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Hephaistos.Common.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Artemis.RemoteControl.PublicClient;

/// <summary>
/// Interface for the AthleteMonitor Remote Control Public Client
/// </summary>
public interface IAthleteMonitorPublicClient : IDisposable
{
    #region Events

    /// <summary>
    /// Occurs when a new data item is received from the data stream
    /// </summary>
    event EventHandler<ExerciseViewData> ExerciseViewDataChanged;

    /// <summary>
    /// Occurs when a new data item is received from the print stream
    /// </summary>
    event EventHandler<string> PrintStreamDataReceived;

    /// <summary>
    /// Occurs when the user session information has changed
    /// </summary>
    event EventHandler<UserSessionInformation> UserSessionInformationChanged;

    /// <summary>
    /// Occurs when a new exercise command is available
    /// </summary>
    event EventHandler<List<ExerciseCommandButtonAbstract>> ExerciseCommandItemsChanged;

    /// <summary>
    /// Occurs when an exercise is finished
    /// </summary>
    event EventHandler ExerciseFinished;

    /// <summary>
    /// Occurs when a cross shot is detected
    /// </summary>
    event EventHandler<ArtemisShot> CrossShotDetected;

    /// <summary>
    /// Occurs when a miss is detected
    /// </summary>
    event EventHandler<ArtemisShot> MissDetected;

    /// <summary>
    /// Occurs when weapon selection is requested
    /// </summary>
    event EventHandler<bool> WeaponSelectionRequested;

    /// <summary>
    /// Occurs when an exercise dialog is requested
    /// </summary>
    event EventHandler<DialogSetupPayload> ExerciseDialogRequested;

    /// <summary>
    /// Occurs when the exercise dialog should be closed
    /// </summary>
    event EventHandler ExerciseDialogCloseRequested;

    /// <summary>
    /// Occurs when a jury call is confirmed or cleared
    /// </summary>
    event EventHandler<bool> JuryCallStatusChanged;

    /// <summary>
    /// Occurs when the current setup configuration settings are changed
    /// </summary>
    event EventHandler<AthleteMonitorSetupConfigurationSettingsContract> CurrentSetupConfigurationSettingsChanged;

    /// <summary>
    /// Occurs when an error is raised
    /// </summary>
    event EventHandler<HephaistosError> ErrorRaised;

    #endregion

    #region Properties

    /// <summary>
    /// Connection initialization task
    /// </summary>
    Task Initialization { get; }

    /// <summary>
    /// The lane number
    /// </summary>
    int Lane { get; }

    /// <summary>
    /// The current exercise view data
    /// </summary>
    ExerciseViewData CurrentExerciseViewData { get; }

    /// <summary>
    /// The current user session information
    /// </summary>
    UserSessionInformation CurrentUserSessionInformation { get; }

    /// <summary>
    /// The current exercise commands
    /// </summary>
    List<ExerciseCommandButtonAbstract> CurrentExerciseCommands { get; }

    /// <summary>
    /// The current setup configuration settings
    /// </summary>
    AthleteMonitorSetupConfigurationSettingsContract CurrentSetupConfigurationSettings { get; }

    /// <summary>
    /// The current errors
    /// </summary>
    List<HephaistosError> CurrentErrors { get; }

    /// <summary>
    /// Flag indicating if the athlete monitor is in weapon selection mode
    /// </summary>
    bool InWeaponSelection { get; }

    /// <summary>
    /// Flag indicating if the athlete monitor is in exercise dialog step processing mode
    /// </summary>
    bool InExerciseDialogStepProcessing { get; }

    /// <summary>
    /// Flag indicating if a jury call is activated
    /// </summary>
    bool JuryCallActivated { get; }

    /// <summary>
    /// Selectable weapons for the athlete monitor
    /// </summary>
    Dictionary<string, Weapon> SelectableWeapons { get; }
    
    #endregion

    #region Methods

    /// <summary>
    /// Sets up the print stream data consumer
    /// </summary>
    void ConnectToPrintStream();
    
    /// <summary>
    /// Starts a guest session
    /// </summary>
    Task StartGuestSession();

    /// <summary>
    /// Starts a session with a user
    /// </summary>
    Task StartSession(UserDataModel user);

    /// <summary>
    /// Stops the current session
    /// </summary>
    Task StopSession();
    /// <summary>
    /// Setup a free program
    /// </summary>
    void SetupProgram(string programDefinition);
    
    /// <summary>
    /// Setup a program
    /// </summary>
    void SetupProgram(string programDefinition, Guid exerciseAssignmentId, bool suspendable = false);

    /// <summary>
    /// Abort the current program
    /// </summary>
    void AbortProgram();

    /// <summary>
    /// Simulate a single shot
    /// </summary>
    void SimulateSingleShot();

    /// <summary>
    /// Clear the current errors
    /// </summary>
    void ClearCurrentErrors();

    /// <summary>
    /// Execute a command 
    /// </summary>
    void ExecuteCommand(ExerciseCommandButtonAbstract command);

    /// <summary>
    /// Update the setup configuration with the given changes
    /// </summary>
    void UpdateCurrentSetupConfigurationSettings(AthleteMonitorSetupConfigurationSettingsContract changes);

    /// <summary>
    /// Reset the setup configuration to factory defaults
    /// </summary>
    void ResetSetupConfigurationSettingsToFactoryDefaults();

    #endregion
}
