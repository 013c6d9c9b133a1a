using System.Text.Json.Serialization;
using Artemis.Common.Interfaces.Shot;

namespace Artemis.Common.DataModels.ViewModels
{
    /// <summary>
    /// Data wrapper object  for representing a IShotXD object over wire/IPC - Does not support a wire-betwen compatible DateTime representation so
    /// </summary>
    public class ShotViewData : ITargetPictureShot
    {
        /// <summary>
        /// Returns null for a null shot. Otherwise the primary score with appendices becomes the
        /// first score entry.
        /// </summary>
        public static ShotViewData ConvertFromArtemisShot(ArtemisShot shot)
        {
            if (shot == null) return null;
            // The list is copied so that changing entry 0 does not alter the shot's own Scores.
            var scores = new List<string>(shot.Scores);
            string primaryScore = shot.FormatPrimaryScoreWithAppendices(false);
            // Without score objects the primary score is appended. Otherwise it overwrites
            // whatever entry 0 held.
            if(shot.ScoreObjects.Count==0)
            {
                scores.Add(primaryScore);
            }
            else
            {
                scores[0] = primaryScore;
            }
            
            // OverTime is the negation of InTime. The running target values are sent as their
            // ToString text.
            var shotViewData = new ShotViewData
            {
                Id = shot.Id,
                TimeStamp = shot.TimeStamp,
                Demo = shot.Demo,
                XCoordinateInM = shot.XCoordinateInM,
                YCoordinateInM = shot.YCoordinateInM,
                RadiusInM = shot.RadiusInM,
                PhiInRad = shot.PhiInRad,
                CaliberInM = shot.CaliberInM,
                DirectionArrow = shot.DirectionArrow,
                Drawable = shot.Drawable,
                Miss = shot.Miss,
                Ricochet = shot.Ricochet,
                InnerTen = shot.InnerTen,
                FrameHit = shot.FrameHit,
                Scores = scores,
                ShotNumber = shot.ShotNumber,
                Visible = shot.Visible,
                VisualGroup = shot.VisualGroup,
                ElapsedTime = shot.ElapsedTime,
                OverTime = !shot.InTime,
                RunningTargetMovement = shot.RunningTargetMovement.ToString(),
                RunningTargetSpeed = shot.RunningTargetSpeed.ToString(),
            };
            return shotViewData;
        }

        /// <summary>
        /// Builds a placeholder from a real shot. Position, number, group and timing are kept, but
        /// it gets a fresh Id, a single "-" score, is not drawable and has all hit flags cleared.
        /// There is no null check here, so shot must not be null.
        /// </summary>
        public static ShotViewData CreateDummyShot(ArtemisShot shot)
        {
            var shotViewData = new ShotViewData
            {
                Id = Guid.NewGuid(),
                TimeStamp = shot.TimeStamp,
                Demo = shot.Demo,
                XCoordinateInM = shot.XCoordinateInM,
                YCoordinateInM = shot.YCoordinateInM,
                RadiusInM = shot.RadiusInM,
                PhiInRad = shot.PhiInRad,
                CaliberInM = shot.CaliberInM,
                DirectionArrow = string.Empty,
                Drawable = false,
                Miss = false,
                Ricochet = false,
                InnerTen = false,
                FrameHit = false,
                Scores = new List<string>() { "-" },
                ShotNumber = shot.ShotNumber,
                Visible = shot.Visible,
                VisualGroup = shot.VisualGroup,
                ElapsedTime = shot.ElapsedTime,
                OverTime = !shot.InTime,
                RunningTargetMovement = shot.RunningTargetMovement.ToString(),
                RunningTargetSpeed = shot.RunningTargetSpeed.ToString(),
            };
            return shotViewData;
        }
        /// <summary>
        /// Unique identifier of this shot - it dhould be globablly unique, how ever that's not enforced
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// created master time stamp of the shot
        /// </summary>
        public DateTimeOffset TimeStamp { get; set; }
        /// <summary>
        /// A flag to indicate whether the shot is a simulated shot, should always be filled as true if not when false
        /// </summary>
        public bool Demo { get; set; }
        /// <summary>
        /// the X coordinate of this shot, center of target is 0x0 where left signs is positive direction (increasing x number means moving ti the left)
        /// </summary>
        [JsonNumberHandling(JsonNumberHandling.AllowNamedFloatingPointLiterals)]
        public double XCoordinateInM { get; set; }
        /// <summary>
        /// the Y coordinate of this shot, center of target is 0x0 where up is the positive direction (increasing Y coordinates moves up)
        /// </summary>
        [JsonNumberHandling(JsonNumberHandling.AllowNamedFloatingPointLiterals)]
        public double YCoordinateInM { get; set; }
        /// <summary>
        /// Computed radius of this shot to the origin of its target
        /// </summary>
        [JsonNumberHandling(JsonNumberHandling.AllowNamedFloatingPointLiterals)]
        public double RadiusInM { get; set; }
        /// <summary>
        /// Angle in radians. As with the other doubles here, JSON may carry NaN and Infinity as
        /// named literals.
        /// </summary>
        [JsonNumberHandling(JsonNumberHandling.AllowNamedFloatingPointLiterals)]
        public double PhiInRad { get; set; }
        public string DirectionArrow { get; set; }
        public bool Visible { get; set; }
        [JsonNumberHandling(JsonNumberHandling.AllowNamedFloatingPointLiterals)]
        public double CaliberInM { get; set; }
        public bool Drawable { get; set; }
        public List<string> Scores { get; set; }
        public int ShotNumber { get; set; }
        public bool Miss { get; set; }
        public bool Ricochet { get; set; }
        /// <summary>
        /// True when the source shot was not in time.
        /// </summary>
        public bool OverTime { get; set; }
        public bool InnerTen { get; set; }
        public bool FrameHit { get; set; }
        /// <summary>
        /// TimeSpan.MinValue is the unset default, matching ShotTimingSequence.
        /// </summary>
        public TimeSpan ElapsedTime { get; set; } = TimeSpan.MinValue;

        /// <summary>
        /// Return a string representation of the shot coordinates in 'Target biathlon mode' in mm
        /// </summary>
        /// <returns></returns>
        public string FormatCoordinates()
        {
            // Artemis coordinates are in meterm to display the xxxCoordinates in mm they need to be multiplied with 1000;
            return String.Format("{0:F2}/{1:F2}", this.XCoordinateInM*1000d, this.YCoordinateInM*1000d);
        }
        /// <summary>
        /// A logical group id >= 0
        /// any number &lt;0 is an indicator that no group representation was computed, descendant callers have to cluster/group the shot objects on their own.
        /// </summary>
        public int VisualGroup { get; set; }=-1;
        /// <summary>
        /// Holds the text form of the shot's value and is empty by default.
        /// </summary>
        public string RunningTargetMovement { get; set; } = string.Empty;
        public string RunningTargetSpeed { get; set; } = string.Empty;
    }
}
