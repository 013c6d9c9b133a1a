/*
 * Record of one counted shot: an id, a lane, two timestamps and a position string. The internal
 * constructor can be called only from inside this assembly. Outside callers must give id, time,
 * lane and position, and if they omit the fire-detector time it is DateTimeOffset's default.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Models.ShotStatistic;

public class CountedShotMessage
{
    public const string LegacyKind = "Legacy";
    public const string MissedShot = "Miss";

    public Guid ShotId { get; set; }

    public int Lane { get; set; }

    public DateTimeOffset ShotTime { get; set; }

    public DateTimeOffset ShotFireDetectorShotTime { get; set; }

    public string Position { get; set; }

    internal CountedShotMessage()
    {
    }

    public CountedShotMessage(Guid shotId, DateTimeOffset shotTime, int lane, string position, DateTimeOffset shotFireDetectorShotTime = default)
    {
        ShotId = shotId;
        ShotTime = shotTime;
        Lane = lane;
        ShotFireDetectorShotTime = shotFireDetectorShotTime;
        Position = position;
    }
}
