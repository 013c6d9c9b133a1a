/*
 * Base type for all exercise special events, serialised polymorphically by System.Text.Json with
 * one integer discriminator per type. Each shown subclass sets Title to a translation key in its
 * constructor, and most fill Description from the data they carry. The base gives each new
 * instance its own Id and creation time; deserialisation replaces both defaults with the stored
 * values.
 */
using Hephaistos.Common.ResultData;


namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    // The numbers are written into the JSON, so changing or reusing one breaks reading stored
    // events. A new subclass needs its own entry here to be serialised through the base type. The
    // base class itself uses 0.
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ExerciseSpecialEvent), typeDiscriminator: 0)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(AdditionalShotRecordedEvent), typeDiscriminator: 1)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(AnulledAndRepeatedSeriesEvent), typeDiscriminator: 2)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ReadyPositionViolationEvent), typeDiscriminator: 3)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(WeaponMalfunctionEvent), typeDiscriminator: 4)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ZeroShotInsertedEvent), typeDiscriminator: 5)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(CrossShotRecordedEvent), typeDiscriminator: 6)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ShotRedeclaredEvent), typeDiscriminator: 7)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(RTSweepRepeatedEvent), typeDiscriminator: 8)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(TimerElapsedEvent), typeDiscriminator: 9)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ScorePenaltyOnShotEvent), typeDiscriminator: 10)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ShotScoreManuallySetEvent), typeDiscriminator: 11)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ShotDeletedEvent), typeDiscriminator: 12)]
    [System.Text.Json.Serialization.JsonDerivedType(typeof(ShotAddedEvent), typeDiscriminator: 13)]
    public class ExerciseSpecialEvent : HephaistosResultData
    {
        // A fresh Guid is drawn on every construction, including just before deserialisation
        // overwrites it.
        public Guid Id { get; set; } = Guid.NewGuid();

        // Local time with its offset at construction; TimerElapsedEvent replaces it with the
        // elapse moment.
        public DateTimeOffset CreatedAt { get; set; } = DateTimeOffset.Now;

        public string Title { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;
    }
}
