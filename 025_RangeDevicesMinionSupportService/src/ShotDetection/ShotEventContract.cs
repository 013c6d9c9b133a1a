using System;
using System.Collections.Generic;
using Artemis.Common.DataModels;
using Artemis.Common;
using Serilog;
using RangeDevices.Common.Models;
using static RangeDevices.Common.Models.LightSignalChangeModel;
using RangeDevices.Common.DeviceInterfaces;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Data object contract for a shot event.
    /// Used in the ShotDetection and lightbarrier ServiceTypes.Client.ClientServiceEvent objects
    /// </summary>
    public class ShotEventContract
    {
        /// <summary>
        /// Id of the shot
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// TimeStamp of the shot
        /// </summary>
        public DateTimeOffset TimeStamp { get; set; }

        /// <summary>
        /// The type of shot: manual selected "shot", automatic detected "shot", raw "frame hit"
        /// </summary>
        public ShotTypeEnum Type { get; set; }

        /// <summary>
        /// 2 dimensional coordinates of the shot hit: only valid for shots
        /// Point (0,0) is in the middle of the target
        /// Others lower/larger than 0
        /// </summary>
        public List<double> Coordinates2d { get; set; } = new List<double>();

        /// <summary>
        /// Trajectory of the shot
        /// </summary>
        public List<double> Trajectory { get; set; } = new List<double>();

        /// <summary>
        /// Velocity of the shot in m/s
        /// </summary>
        public double Velocity { get; set; }

        /// <summary>
        /// Timestamp of the last change (INSHOTS/PRESHOTS)
        /// </summary>
        public DateTimeOffset TimeOfLastChange { get; set; } = DateTimeOffset.MinValue;

        /// <summary>
        /// True if the shot is a demo shot
        /// </summary>
        public bool DemoShot { get; set; }

        /// <summary>
        /// The type which is currently active (last) on the lightsignal
        /// </summary>
        public LightSignalStateEnum LightSignalState { get; set; }

        /// <summary>
        /// Detection type: What algorithm has been used to detect the shot and can be postprocessed
        /// </summary>
        public DetectionTypeEnum DetectionType { get; set; } = DetectionTypeEnum.Unspecified;

        /// <summary>
        /// Quality of the shot calculation
        /// </summary>
        public CalculationResultQuality Quality { get; set; }

        /// <summary>
        /// OPTIONAL: Shot calculation strategy reference (front side or back side)
        /// Defaults to TargetMountingRefKindEnum.Unspecified
        /// </summary>
        public TargetMountingRefKindEnum MountingRefKind { get; set; } = TargetMountingRefKindEnum.Unspecified;

        /// <summary>
        /// Converts the ongoing shot contract to an artemis shot
        /// </summary>
        /// <param name="ricochetLimit">Limit for ricochet detection</param>
        /// <returns>
        /// ArtemisShot object
        /// </returns>
        public ArtemisShot ConvertToArtemisShot(double ricochetLimit = 0.0)
        {
            // The elapsed time is calculated from the time difference to the last change
            TimeSpan elapsedTime = TimeStamp - TimeOfLastChange;

            // If elapsed time is too big, there's been some error in target and time calculation is done elsewhere
            if (elapsedTime.TotalMilliseconds < 1000000)
            {
                // Round down to 10 ms steps
                elapsedTime = TimeSpan.FromMilliseconds((int)Math.Floor(elapsedTime.TotalMilliseconds / 10) * 10);
            }

            // Create shot object
            switch (Type)
            {
                // Both 2d kinds share the same conversion; the light signal variant only differs
                // in how the sender produced it.
                case ShotTypeEnum.Shot2d:
                case ShotTypeEnum.Shot2dWithLightSignal:
                    // Fewer than two coordinates cannot give a position, so a non-drawable shot is
                    // returned instead of throwing an index error.
                    if (Coordinates2d.Count < 2)
                    {
                        Log.Error($"ShotEventContract: format is invalid - requires 2 coordinates for Shot2d type but has only {Coordinates2d.Count}!");
                        return new ArtemisShot
                        {
                            Id = Id,
                            TimeStamp = TimeStamp,
                            Demo = DemoShot,
                            Drawable = false,
                            FrameHit = false
                        };
                    }

                    // Only the first two entries are read; extra entries are ignored.
                    var x = Coordinates2d[0];
                    var y = Coordinates2d[1];
                    // Distance from the target centre, for example x = 0.03 and y = 0.04 give a
                    // radius of 0.05.
                    var radius = Math.Sqrt(x * x + y * y);
                    var phi = CoordinateTransformations.GetPolarAngleInRad(x, y);
                    // Ricochet is only flagged when a positive limit is given; with the default
                    // 0.0 it is always false. InTime is false only for IgnoredAfterLastShot.
                    return new ArtemisShot
                    {
                        Id = Id,
                        TimeStamp = TimeStamp,
                        Demo = DemoShot,
                        Drawable = true,
                        FrameHit = false,
                        XCoordinateInM = x,
                        YCoordinateInM = y,
                        RadiusInM = radius,
                        PhiInRad = phi,
                        Velocity = Velocity,
                        Ricochet = ricochetLimit > 0 && Velocity < ricochetLimit,
                        InTime = LightSignalState != LightSignalStateEnum.IgnoredAfterLastShot,
                        ElapsedTime = elapsedTime
                    };
                // No coordinates here, so the shot is never drawable; only a FrameHit detection
                // type marks it as a frame hit.
                case ShotTypeEnum.SimpleDetection:
                    var isFrameHit = DetectionType == DetectionTypeEnum.FrameHit;
                    return new ArtemisShot
                    {
                        Id = Id,
                        TimeStamp = TimeStamp,
                        Demo = DemoShot,
                        Drawable = false,
                        FrameHit = isFrameHit,
                        Velocity = Velocity,
                        Ricochet = ricochetLimit > 0 && Velocity < ricochetLimit,
                        InTime = LightSignalState != LightSignalStateEnum.IgnoredAfterLastShot,
                        ElapsedTime = elapsedTime
                    };
                // Unknown types still yield a shot with id, time and demo flag so callers get a
                // record instead of an exception; velocity, timing and ricochet stay at their
                // defaults.
                default:
                    Log.Error($"ShotEventContract: unsupported ShotType ({Type}) or DetectionType ({DetectionType})!");
                    return new ArtemisShot
                    {
                        Id = Id,
                        TimeStamp = TimeStamp,
                        Demo = DemoShot,
                        Drawable = false,
                        FrameHit = false
                    };
            }
        }
    }
}
