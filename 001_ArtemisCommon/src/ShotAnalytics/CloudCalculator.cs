/*
 * Finds the smallest circle around all shot centers and can enlarge it by half a caliber. Compute
 * starts with a circle through the first three shots. While AllShotsIn finds a shot outside,
 * GetExtremeTriple tries the four triples drawn from the current triple plus the farthest outside
 * shot. It keeps the smallest circle that also covers the left-out point. Each circle comes from
 * OrderShots, which puts the longest pair first, and CalculateCenter, which takes that pair's
 * midpoint when the third point's angle is right or obtuse and the circumcenter otherwise.
 */
using Artemis.Common.DataModels;
using Artemis.Common.ShotAnalytics.Models;

namespace Artemis.Common.ShotAnalytics;

/// <summary>
/// Calculation based on <see href="https://de.wikipedia.org/wiki/Minimaler_umschlie%C3%9Fender_Kreis"/>.
/// </summary>
public static class CloudCalculator
{
    /// <summary>
    /// Instances are shared by reference between the converted list and p1 to p3. No code changes
    /// them after conversion.
    /// </summary>
    private class Coordinate
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    /// <summary>
    /// K1 starts a fresh search in SetBestTriple, and K2 to K4 compete with the best triple found
    /// so far.
    /// </summary>
    private enum Triple
    {
        Undef = 0,
        K1,
        K2,
        K3,
        K4,
    }

    public static CloudResult Compute(List<ArtemisShot> shots, bool includeCaliber)
    {
        Coordinate? p1 = null;
        Coordinate? p2 = null;
        Coordinate? p3 = null;
        Coordinate? fartest = null;
        Coordinate? centerPoint = null;

        var result = new CloudResult();

        // A null or empty list returns a zero-radius circle at the origin.
        if (shots == null || shots.Count == 0)
        {
            return result;
        }

        var shotCoordinatesList = shots.ConvertAll(s => new Coordinate { X = s.XCoordinateInM, Y = s.YCoordinateInM });

        switch (shots.Count)
        {
            case 1:
                result.RadiusInM = 0;
                p1 = shotCoordinatesList[0];
                result.CenterXInM = p1.X;
                result.CenterYInM = p1.Y;
                break;
            // GetFirstShots leaves p3 null, so the center is the midpoint. For example, (0,0) and
            // (0.02,0) give center (0.01,0) and radius 0.01.
            case 2:
                GetFirstShots(shotCoordinatesList, out p1, out p2, out p3);
                centerPoint = CalculateCenter(p1, p2, p3);
                result.CenterXInM = centerPoint.X;
                result.CenterYInM = centerPoint.Y;
                result.RadiusInM = CalculateRadius(p1, centerPoint);
                break;
            default:
                GetFirstShots(shotCoordinatesList, out p1, out p2, out p3);
                OrderShots(ref p1, ref p2, ref p3);
                centerPoint = CalculateCenter(p1, p2, p3);
                result.RadiusInM = CalculateRadius(p1, centerPoint);

                // AllShotsIn sets fartest whenever it returns false, so fartest is not null inside
                // the loop.
                while (!AllShotsIn(shotCoordinatesList, result.RadiusInM, centerPoint, ref fartest))
                {
                    GetExtremeTriple(fartest, ref p1, ref p2, ref p3);
                    OrderShots(ref p1, ref p2, ref p3);
                    centerPoint = CalculateCenter(p1, p2, p3);
                    result.RadiusInM = CalculateRadius(p1, centerPoint);
                }

                result.CenterXInM = centerPoint.X;
                result.CenterYInM = centerPoint.Y;
                break;
        }

        if (includeCaliber)
        {
            // Only the first shot's caliber is used, so 0.0045 m adds 0.00225 m to the radius.
            result.RadiusInM += shots[0].CaliberInM / 2.0;
        }

        return result;
    }

    private static void GetFirstShots(List<Coordinate> shotCoordinatesList, out Coordinate p1, out Coordinate p2, out Coordinate? p3)
    {
        p1 = shotCoordinatesList[0];
        p2 = shotCoordinatesList[1];
        if (shotCoordinatesList.Count > 2)
        {
            p3 = shotCoordinatesList[2];
        }
        else
        {
            p3 = null;
        }
    }

    /// <summary>
    /// Scans every shot rather than stopping early, so fartest ends as the outside shot with the
    /// largest distance. It stays unchanged when every shot is inside.
    /// </summary>
    private static bool AllShotsIn(List<Coordinate> shotCoordinatesList, double r, Coordinate center, ref Coordinate? fartest)
    {
        var maxDistance = 0.0;
        var allShotsIn = true;

        for (var i = 0; i < shotCoordinatesList.Count; i++)
        {
            var p = shotCoordinatesList[i];
            var d = 0.0;
            if (OneShotIn(r, center, p, out d) == false)
            {
                allShotsIn = false;
                if (d > maxDistance)
                {
                    maxDistance = d;
                    fartest = p;
                }
            }
        }

        return allShotsIn;
    }

    /// <summary>
    /// Returns the cosine of the angle at p3 between the rays to p1 and p2, not the angle itself.
    /// It returns -1 when p3 coincides with p1 or p2.
    /// </summary>
    private static double CalculateAngle(Coordinate p1, Coordinate p2, Coordinate p3)
    {
        var result = 0.0;
        var ptA = new Coordinate { X = p1.X - p3.X, Y = p1.Y - p3.Y };
        var ptB = new Coordinate { X = p2.X - p3.X, Y = p2.Y - p3.Y };
        var num = (ptA.X * ptB.X) + (ptA.Y * ptB.Y);
        var den = Math.Sqrt(Math.Pow(ptA.X, 2) + Math.Pow(ptA.Y, 2)) * Math.Sqrt(Math.Pow(ptB.X, 2) + Math.Pow(ptB.Y, 2));

        if (den == 0.0)
        {
            result = -1;
        }
        else
        {
            result = num / den;
        }

        return result;
    }

    private static Coordinate CalculateCenter(Coordinate p1, Coordinate p2, Coordinate p3)
    {
        var result = new Coordinate();

        // 1. p1 und p2 auf dem Rand; p3 in der Mitte
        if (p3 == null)
        {
            result.X = 0.5 * (p1.X + p2.X);
            result.Y = 0.5 * (p1.Y + p2.Y);
        }
        else if (CalculateAngle(p1, p2, p3) <= 0.0)
        {
            // A cosine of zero or less means the angle at p3 is right or obtuse, so the circle
            // with p1-p2 as diameter already contains p3.
            result.X = 0.5 * (p1.X + p2.X);
            result.Y = 0.5 * (p1.Y + p2.Y);
        }
        else
        {
            // Solves the two perpendicular-bisector equations by Cramer's rule, where den is zero
            // only for collinear points. For example, (0,0), (2,0), (1,2) give center (1,0.75) and
            // radius 1.25.
            var t1 = p3.Y - p2.Y;
            var t2 = (p2.Y - p1.Y) * -1;
            var t3 = (p3.X - p2.X) * -1;
            var t4 = p2.X - p1.X;
            var t5 = (p2.X * p2.X) - (p1.X * p1.X) + ((p2.Y * p2.Y) - (p1.Y * p1.Y));
            var t6 = (p3.X * p3.X) - (p2.X * p2.X) + ((p3.Y * p3.Y) - (p2.Y * p2.Y));
            var den = ((p2.X - p1.X) * (p3.Y - p2.Y)) - ((p3.X - p2.X) * (p2.Y - p1.Y));
            if (den != 0.0)
            {
                result.X = ((0.5 * t1 * t5) + (0.5 * t2 * t6)) / den;
                result.Y = ((0.5 * t3 * t5) + (0.5 * t4 * t6)) / den;
            }
            else if (p1.X == p2.X && p1.Y == p2.Y)
            {
                // With collinear points and p1 equal to p2, p1 and p3 are the only distinct pair.
                result.X = 0.5 * (p1.X + p3.X);
                result.Y = 0.5 * (p1.Y + p3.Y);
            }
            else
            {
                result.X = 0.5 * (p1.X + p2.X);
                result.Y = 0.5 * (p1.Y + p2.Y);
            }
        }

        return result;
    }

    /// <summary>
    /// p1 lies on the circle in every branch of CalculateCenter, so measuring to it gives the
    /// radius.
    /// </summary>
    private static double CalculateRadius(Coordinate p1, Coordinate centerPoint)
    {
        return Math.Sqrt(Math.Pow(p1.X - centerPoint.X, 2) + Math.Pow(p1.Y - centerPoint.Y, 2));
    }

    /// <summary>
    /// Makes p1 and p2 the farthest-apart pair by squared distance, and leaves the order as it is
    /// on ties. For example, with (0,0), (1,0), (0,3), q23=10 is largest, so p1 becomes (0,3) and
    /// p3 becomes (0,0).
    /// </summary>
    private static void OrderShots(ref Coordinate p1, ref Coordinate p2, ref Coordinate p3)
    {
        var q12 = Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2);
        var q13 = Math.Pow(p1.X - p3.X, 2) + Math.Pow(p1.Y - p3.Y, 2);
        var q23 = Math.Pow(p2.X - p3.X, 2) + Math.Pow(p2.Y - p3.Y, 2);
        Coordinate? t = null;
        if (q13 > q12 && q13 > q23)
        {
            t = p3;
            p3 = p2;
            p2 = t;
        }
        else if (q23 > q12 && q23 > q13)
        {
            t = p3;
            p3 = p1;
            p1 = t;
        }
    }

    /// <summary>
    /// s1 to s3 keep the current triple while pp1 to pp3 are overwritten. The calls leave out s1,
    /// s2, s3 and fartest in turn.
    /// </summary>
    private static void GetExtremeTriple(Coordinate fartest, ref Coordinate pp1, ref Coordinate pp2, ref Coordinate pp3)
    {
        var hasCandidate = false;
        var bestRadius = 0.0;
        var s1 = pp1;
        var s2 = pp2;
        var s3 = pp3;

        // K1 must run first, since it resets hasCandidate and the best radius that K2 to K4 compare
        // against.
        SetBestTriple(Triple.K1, ref hasCandidate, s2, s3, fartest, s1, ref pp1, ref pp2, ref pp3, ref bestRadius);
        SetBestTriple(Triple.K2, ref hasCandidate, s1, s3, fartest, s2, ref pp1, ref pp2, ref pp3, ref bestRadius);
        SetBestTriple(Triple.K3, ref hasCandidate, s1, s2, fartest, s3, ref pp1, ref pp2, ref pp3, ref bestRadius);
        SetBestTriple(Triple.K4, ref hasCandidate, s1, s2, s3, fartest, ref pp1, ref pp2, ref pp3, ref bestRadius);
    }

    /// <summary>
    /// s1 to s3 are local parameters, so OrderShots reorders only them. A triple wins when its
    /// circle holds s4 and either no candidate exists or its radius is strictly smaller.
    /// </summary>
    private static void SetBestTriple(Triple triple, ref bool hasCandidate, Coordinate s1, Coordinate s2, Coordinate s3, Coordinate s4, ref Coordinate pp1, ref Coordinate pp2, ref Coordinate pp3, ref double bestRadius)
    {
        Coordinate? centerPoint = null;
        var r = 0.0;
        var distance = 0.0;
        switch (triple)
        {
            case Triple.K1:
                OrderShots(ref s1, ref s2, ref s3);
                centerPoint = CalculateCenter(s1, s2, s3);
                r = CalculateRadius(s1, centerPoint);
                if (OneShotIn(r, centerPoint, s4, out distance))
                {
                    bestRadius = r;
                    hasCandidate = true;
                    pp1 = s1;
                    pp2 = s2;
                    pp3 = s3;
                }
                else
                {
                    // Clearing hasCandidate lets the first K2 to K4 triple that passes be taken
                    // regardless of bestRadius.
                    hasCandidate = false;
                }

                break;
            case Triple.K2:
            case Triple.K3:
            case Triple.K4:
                OrderShots(ref s1, ref s2, ref s3);
                centerPoint = CalculateCenter(s1, s2, s3);
                r = CalculateRadius(s1, centerPoint);
                if (OneShotIn(r, centerPoint, s4, out distance))
                {
                    if (hasCandidate)
                    {
                        if (r < bestRadius)
                        {
                            bestRadius = r;
                            pp1 = s1;
                            pp2 = s2;
                            pp3 = s3;
                        }
                    }
                    else
                    {
                        bestRadius = r;
                        hasCandidate = true;
                        pp1 = s1;
                        pp2 = s2;
                        pp3 = s3;
                    }
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The 1e-6 tolerance stops points on the circle from counting as outside after rounding.
    /// Inside points report distance zero, so they never become fartest.
    /// </summary>
    private static bool OneShotIn(double radius, Coordinate center, Coordinate point, out double distance)
    {
        distance = Math.Sqrt(Math.Pow(point.X - center.X, 2) + Math.Pow(point.Y - center.Y, 2));
        if (distance > radius + 1e-6)
        {
            // Schuss ist aussen
            return false;
        }

        distance = 0.0;
        return true;
    }
}
