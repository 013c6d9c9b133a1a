/*
 * Describes one slice of shots by start and count, plus its target picture.
 */
using System;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.BravorioRank
{
    public class ShotGroup
    {
        public int StartIndex { get; set; }
        public int NumberOfShots { get; set; }
        public Guid TargetPictureId { get; set; }
    }
}
