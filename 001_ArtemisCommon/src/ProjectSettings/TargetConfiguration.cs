/*
 * Describes one target position: which hardware options it has and the service names used for its
 * target and target changer, with value equality so configurations can be compared and found in
 * lists. Equality compares the position and both service names with invariant-culture string
 * comparison, and every flag. The hash mixes only the position, HasPopup and
 * HasTargetEffectGenerator, a subset of the compared fields, so equal objects still hash alike.
 */
using System;

namespace Artemis.Common.ProjectSettings;

public class TargetConfiguration : IEquatable<TargetConfiguration>
{
    public const string LonTarget = "LonTarget";

    public string Position { get; set; }
    public bool HasPopup { get; set; }

    public bool HasFriendFoeTarget { get; set; }

    public bool HasTargetEffectGenerator { get; set; }
    public bool HasTargetChanger { get; set; }
    public bool HasRunningTarget { get; set; }
    public bool HasTargetLifter { get; set; }

    public string TargetChangerServiceName { get; set; } = "targetchangermotor.application";

    public string TargetServiceName { get; set; } = "acousticbar.application";

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj.GetType() != GetType() ? false : Equals((TargetConfiguration)obj);
    }

    public bool Equals(TargetConfiguration other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // All nine properties must match; a null Position equals only another null Position.
        return
            string.Equals(Position, other.Position, StringComparison.InvariantCulture) &&
            HasPopup == other.HasPopup && HasTargetEffectGenerator == other.HasTargetEffectGenerator &&
            HasTargetChanger == other.HasTargetChanger && HasRunningTarget == other.HasRunningTarget &&
            HasTargetLifter == other.HasTargetLifter &&
            HasFriendFoeTarget == other.HasFriendFoeTarget &&
            string.Equals(TargetServiceName, other.TargetServiceName, StringComparison.InvariantCulture) &&
            string.Equals(TargetChangerServiceName, other.TargetChangerServiceName, StringComparison.InvariantCulture);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // A null Position hashes as 0; for example a null position with HasPopup true and
            // HasTargetEffectGenerator false gives (0*397 ^ 1)*397 ^ 0 = 397.
            var hashCode = Position != null ? StringComparer.InvariantCulture.GetHashCode(Position) : 0;
            hashCode = (hashCode * 397) ^ HasPopup.GetHashCode();
            hashCode = (hashCode * 397) ^ HasTargetEffectGenerator.GetHashCode();
            return hashCode;
        }
    }

    /// <inheritdoc/>
    public static bool operator ==(TargetConfiguration left, TargetConfiguration right)
    {
        // Static object.Equals returns true for two nulls, false for one null, and otherwise calls
        // the overridden Equals.
        return Equals(left, right);
    }

    /// <inheritdoc/>
    public static bool operator !=(TargetConfiguration left, TargetConfiguration right)
    {
        return !Equals(left, right);
    }
}
