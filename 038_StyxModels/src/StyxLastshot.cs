/*
 * Describes the latest shot of a result: time stamp, scores, X/Y position and radius and angle,
 * caliber, velocity, hit flags, target identity, score objects and timing.
 */
using System;

namespace StyxModels
{
    public class StyxLastshot
    {
        public string Id { get; set; }
        public DateTime TimeStamp { get; set; }
        public bool Demo { get; set; }
        public string[] Scores { get; set; }
        public int ShotNumber { get; set; }
        public string DirectionArrow { get; set; }
        /// <summary>
        /// Stored apart from RadiusInM and PhiInRad; nothing here keeps the two pairs consistent,
        /// so changing one pair leaves the other unchanged.
        /// </summary>
        public float XCoordinateInM { get; set; }
        public float YCoordinateInM { get; set; }
        /// <summary>
        /// Float here, whereas StyxShot keeps RadiusInM, PhiInRad and CaliberInM as object, so
        /// copying a shot between the two classes needs a conversion for these three.
        /// </summary>
        public float RadiusInM { get; set; }
        public float PhiInRad { get; set; }
        public bool Visible { get; set; }
        public float CaliberInM { get; set; }
        /// <summary>
        /// A string, unlike the float coordinates, so it must be parsed before any arithmetic.
        /// </summary>
        public string FiringDistanceInM { get; set; }
        public bool Drawable { get; set; }
        public int VisualGroup { get; set; }
        public int TargetIdent { get; set; }
        public string TargetPictureId { get; set; }
        public string Position { get; set; }
        public bool FrameHit { get; set; }
        public bool InnerTen { get; set; }
        public bool Miss { get; set; }
        public float Velocity { get; set; }
        public bool Ricochet { get; set; }
        public string FireKind { get; set; }
        /// <summary>
        /// Null until assigned; each StyxScoreobject holds its own value and optional maximum.
        /// </summary>
        public StyxScoreobject[] ScoreObjects { get; set; }
        public string RunningTargetMovement { get; set; }
        public string RunningTargetSpeed { get; set; }
        public bool InTime { get; set; }
        public string ElapsedTime { get; set; }
    }
}
