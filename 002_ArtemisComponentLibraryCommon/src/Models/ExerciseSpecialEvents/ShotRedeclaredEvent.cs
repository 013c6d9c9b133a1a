using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    /// <summary>
    /// Records that a shot was reclassified, e.g. from a cross shot to the athlete's own shot.
    /// </summary>
    public class ShotRedeclaredEvent : ExerciseSpecialEvent
    {
        public ShotRedeclaredEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.ShotRedeclared";
        }

        /// <summary>
        /// ctor
        /// </summary>
        public ShotRedeclaredEvent(Guid shotId, RedeclarationType type) : this()
        {
            // The description stays empty with this constructor.
            ShotId = shotId;
            Type = type;
        }

        /// <summary>
        /// The id of the shot
        /// </summary>
        public Guid ShotId { get; set; } = Guid.Empty;

        /// <summary>
        /// Type of the redeclaration
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public RedeclarationType Type { get; set; }

        /// <summary>
        /// Type of the redeclaration
        /// </summary>
        public enum RedeclarationType
        {
            /// <summary>
            /// From cross shot to own shot
            /// </summary>
            FromCrossShotToOwnShot,

            /// <summary>
            /// From miss to own shot
            /// </summary>
            FromMissToOwnShot,

            /// <summary>
            /// From in time to over time
            /// </summary>
            FromInTimeToOverTime
        }
    }
}
