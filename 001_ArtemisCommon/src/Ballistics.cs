/*
 * Returns 450 for a distance at or below zero. Above zero it adds 1/((0.002·d)^4 + 0.005), so
 * d=500 gives about 450.995.
 */
using System;

namespace Artemis.Common;

public static class Ballistics
{
    public const double ProjectileMinimumVelocityInMeterPerSeconds = 450;

    public static double RicochetLimit(double distance)
    {
        if (distance <= 0)
        {
            return ProjectileMinimumVelocityInMeterPerSeconds;
        }

        var result = 1 / (Math.Pow(0.002 * distance, 4) + 0.005) + ProjectileMinimumVelocityInMeterPerSeconds;
        return result;
    }
}
