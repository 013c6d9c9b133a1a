/*
 * Holds inventory settings for each lane, keyed by lane number. Two instances are equal when their
 * dictionaries hold the same key/value pairs, checked by comparing counts and then taking a set
 * difference. The object overload only accepts the exact same runtime type, then reuses the typed
 * comparison. The == and != operators route through both overloads.
 */
using Artemis.Common.ProjectSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Olympus.Common.ProjectSettings
{
    public class RangeInventoryConfigurationSettings : IEquatable<RangeInventoryConfigurationSettings>
    {
        public Dictionary<int, LaneInventoryConfigurationSettings> LaneInventoryConfigurationSettings { get; set; }

        public RangeInventoryConfigurationSettings()
        {
            LaneInventoryConfigurationSettings = new Dictionary<int, LaneInventoryConfigurationSettings>();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Compares exact runtime types, so an instance of a derived class never equals a base
            // instance here.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((RangeInventoryConfigurationSettings)obj);
        }

        public bool Equals(RangeInventoryConfigurationSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Except compares KeyValuePair structs by default equality, which checks both the key
            // and the value. On its own it only shows this dictionary is a subset of the other, so
            // the counts must match too. For example, {1:a} against {1:a, 2:b} leaves Except
            // empty, but the counts 1 and 2 differ, so the result is false.
            return (LaneInventoryConfigurationSettings.Count == other.LaneInventoryConfigurationSettings.Count) && !LaneInventoryConfigurationSettings.Except(other.LaneInventoryConfigurationSettings).Any();
        }

        public override int GetHashCode()
        {
            return LaneInventoryConfigurationSettings?.GetHashCode() ?? 0;
        }

        public static bool operator ==(RangeInventoryConfigurationSettings left, RangeInventoryConfigurationSettings right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RangeInventoryConfigurationSettings left, RangeInventoryConfigurationSettings right)
        {
            return !Equals(left, right);
        }
    }
}
