using Artemis.Common.DataModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    /// <summary>
    /// Base malfunction event; the three enums are written as names by both serializers.
    /// </summary>
    public class WeaponMalfunctionEvent : ExerciseSpecialEvent
    {
        public WeaponMalfunctionEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.WeaponMalfunction";
        }

        /// <summary>
        /// Kind of malfunction on weapon detected
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public WeaponMalfunctionClassification MalfunctionKind { get; set; }

        /// <summary>
        /// State of the malfunction
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public WeaponMalfunctionState State { get; set; }

        /// <summary>
        /// How the malfunction is handled
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public WeaponMalfunctionHandlingType HandlingType { get; set; }

        /// <summary>
        /// Shot in the series where weapon malfunction occured
        /// </summary>
        public int ShotInSeries { get; set; }

        /// <summary>
        /// The final series where weapon malfunction occured
        /// </summary>
        public List<ArtemisShot> FinalSeries { get; set; } = new List<ArtemisShot>();

        /// <summary>
        /// The repetition series where weapon malfunction occured
        /// </summary>
        public List<ArtemisShot> RepetitionSeries { get; set; } = new List<ArtemisShot>();

        /// <summary>
        /// The shot where the malfunction occured during the malfunction series
        /// </summary>
        public List<ArtemisShot> MalfunctionSeries { get; set; } = new List<ArtemisShot>();
    }
}
