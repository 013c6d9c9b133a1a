/*
 * Represents a lane number paired with a position label, as a value that can serve as a key in
 * hashed collections. Two instances are equal when their lanes match and their positions match
 * under invariant-culture, case-insensitive comparison. The hash uses the same comparer, so equal
 * instances hash alike. The operators go through the same Equals path.
 */
using System;

namespace Olympus.Common.Models
{
    public class LaneAndPosition : IEquatable<LaneAndPosition>
    {
        public int Lane { get; set; }

        public string Position { get; set; }

        public override bool Equals(Object obj)
        {
            return Equals(obj as LaneAndPosition);
        }

        public bool Equals(LaneAndPosition other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Lane == other.Lane && String.Equals(Position, other.Position, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply wrap instead of throwing. For example, lane 2 gives
                // 794, which is XORed with the case-insensitive hash of the position; a null
                // position adds 0.
                return (Lane * 397) ^ (Position != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Position) : 0);
            }
        }

        public static bool operator ==(LaneAndPosition left, LaneAndPosition right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is null; otherwise it calls left's Equals(object), which casts and lands in the
            // typed Equals.
            return Equals(left, right);
        }

        public static bool operator !=(LaneAndPosition left, LaneAndPosition right)
        {
            return !Equals(left, right);
        }
    }
}
