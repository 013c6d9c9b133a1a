/*
 * Describes one shot inside a StyxGroup with the same property names as StyxLastshot: time,
 * scores, position, flags, target, score objects and timing.
 */
using System;

namespace StyxModels
{
    public class StyxShot
    {
        public string Id { get; set; }
        public DateTime TimeStamp { get; set; }
        public bool Demo { get; set; }
        public string[] Scores { get; set; }
        public int ShotNumber { get; set; }
        public string DirectionArrow { get; set; }
        /// <summary>
        /// X and Y are floats, while radius, angle and caliber below are object, so those three can
        /// hold any type and need checking before arithmetic.
        /// </summary>
        public float XCoordinateInM { get; set; }
        public float YCoordinateInM { get; set; }
        /// <summary>
        /// Object rather than float as in StyxLastshot, so null is possible here, which a float
        /// can't hold.
        /// </summary>
        public object RadiusInM { get; set; }
        public object PhiInRad { get; set; }
        public bool Visible { get; set; }
        public object CaliberInM { get; set; }
        public string FiringDistanceInM { get; set; }
        public bool Drawable { get; set; }
        public int VisualGroup { get; set; }
        public int TargetIdent { get; set; }
        public string TargetPictureId { get; set; }
        public string Position { get; set; }
        public bool FrameHit { get; set; }
        public bool InnerTen { get; set; }
        public bool Miss { get; set; }
        /// <summary>
        /// A non-nullable float, so an unset velocity reads as 0 rather than as missing.
        /// </summary>
        public float Velocity { get; set; }
        public bool Ricochet { get; set; }
        public string FireKind { get; set; }
        public StyxScoreobject[] ScoreObjects { get; set; }
        public string RunningTargetMovement { get; set; }
        public string RunningTargetSpeed { get; set; }
        public bool InTime { get; set; }
        /// <summary>
        /// Kept as a string, like FiringDistanceInM, so any time arithmetic needs parsing first.
        /// </summary>
        public string ElapsedTime { get; set; }
    }
}
