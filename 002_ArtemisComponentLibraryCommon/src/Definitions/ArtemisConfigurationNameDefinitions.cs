/*
 * Holds configuration key names as string constants that share the prefix Artemis.Configuration.;
 * being const, the values are compiled into every assembly that uses them, so a changed value
 * takes effect there only after those assemblies are rebuilt.
 */
namespace Artemis.ComponentLibrary.Common.Definitions
{
    //these things are put together to make some names available without references to different asseblies
    public static class ArtemisConfigurationNameDefinitions
    {
        public const string FiringPoint = "Artemis.Configuration.FiringPoint";
        public const string TargetPosition = "Artemis.Configuration.TargetPosition";
        public const string UserSessionInformation = "Artemis.Configuration.UserSessionInformation";
        public const string PredefinedWeaponId = "Artemis.Configuration.PredefinedWeaponId";
        public const string RangeId = "Artemis.Configuration.RangeId";
        public const string RangeName = "Artemis.Configuration.RangeName";
        public const string LanguageIdentifier = "Artemis.Configuration.LanguageIdentifier";
        public const string TimeZone = "Artemis.Configuration.TimeZone";
        /// <summary>
        /// The event constant of the same name in ArtemisEventDefinitions.Types.Target has a
        /// different value, so the two cannot be used in place of each other.
        /// </summary>
        public const string TreatRicochetLikeMiss = "Artemis.Configuration.TreatRicochetLikeMiss"; 
        public const string FlexibleExercisesShotCount = "Artemis.Configuration.FlexibleExercisesShotCount";

    }
}
