/*
 * Holds a lane's shot-fire detector settings and its list of target configurations, with value
 * equality for comparing settings instances. Equality considers only the detector flag and the
 * targets, compared as same-sized lists whose items each appear in the other, so order does not
 * matter. The hash uses just the flag and the list count, so equal objects always hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artemis.Common.ProjectSettings;

public class LaneInventoryConfigurationSettings : IEquatable<LaneInventoryConfigurationSettings>
{
    public bool HasShotFireDetector { get; set; }

    public string ShotFireDetectorServiceName { get; set; } = string.Empty;

    public List<TargetConfiguration> TargetConfigurations { get; set; } = new List<TargetConfiguration>();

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

        // Requires the exact same runtime type, so an instance of a derived class is never equal
        // to a base instance.
        return obj.GetType() != GetType() ? false : Equals((LaneInventoryConfigurationSettings)obj);
    }

    public bool Equals(LaneInventoryConfigurationSettings other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Contains uses TargetConfiguration equality, so [A, B] equals [B, A]; two null lists
        // match through ReferenceEquals.
        return HasShotFireDetector == other.HasShotFireDetector &&
        (ReferenceEquals(TargetConfigurations, other.TargetConfigurations) ||
        (TargetConfigurations != null && other.TargetConfigurations != null &&
        TargetConfigurations.Count == other.TargetConfigurations.Count &&
        TargetConfigurations.All(other.TargetConfigurations.Contains)));
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = HasShotFireDetector.GetHashCode();
            // For example, HasShotFireDetector true hashes as 1, and with two targets the result
            // is 1*397 ^ 2 = 399.
            hashCode = (hashCode * 397) ^ (TargetConfigurations != null ? TargetConfigurations.Count : 0);
            return hashCode;
        }
    }

    /// <inheritdoc/>
    public static bool operator ==(LaneInventoryConfigurationSettings left, LaneInventoryConfigurationSettings right)
    {
        return Equals(left, right);
    }

    /// <inheritdoc/>
    public static bool operator !=(LaneInventoryConfigurationSettings left, LaneInventoryConfigurationSettings right)
    {
        return !Equals(left, right);
    }
}
