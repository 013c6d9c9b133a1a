using System;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary
{
    /// <summary>
    /// The nullable members let a settings value leave any field unset rather than forcing false or
    /// zero.
    /// </summary>
    public class AthleteMonitorSetupConfigurationSettingsContract
    {
        public Guid? PredefinedExercise { get; set; }
        
        public Guid? PredefinedWeapon { get; set; }
        
        public bool? RemoteControlled { get; set; }
        
        public bool? LoginAsGuestAllowed { get; set; }
        
        public bool? LoginRemoteControlled { get; set; }
        
        public bool? LoginWithPinAllowed { get; set; }
        
        public bool? LoginWithQrCodeAllowed { get; set; }

        public bool? ShotSensorEnabled { get; set; }
    
        public bool? TargetChangerEnabled { get; set; }
        
        public bool? TargetLifterEnabled { get; set; }
        
        /// <summary>
        /// The value is in seconds, for example 300 means five minutes. Null leaves it unset.
        /// </summary>
        public int? LogoutWithoutActiveExerciseAfterS { get; set; }
        
        /// <summary>
        /// Also in seconds, counted from the last activity during an exercise.
        /// </summary>
        public int? LogoutDuringExerciseAfterInactiveForS { get; set; }
        
        /// <summary>
        /// Enable demo shot functionality.
        /// If true, athlete monitor will generate shots automatically for testing and demo purposes.
        /// </summary>
        public bool? DemoShotFunctionalityActive { get; set; }
        
        /// <summary>
        /// Enable simulation functionality.
        /// If true, the shot sensor inputs will be simulated (shots generated automatically at random intervals).
        /// </summary>
        public bool? SimulationFunctionalityActive { get; set; }

        /// <summary>
        /// Not nullable, unlike the other members of this contract.
        /// </summary>
        public FlexibleExercisesShotCountDefinitions FlexibleExercisesShotCount { get; set; }
    }
}
