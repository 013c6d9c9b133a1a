namespace Artemis.Common.DataModels.WeaponInformations;

public class Weapon : WeaponItem
{
    public int V0 { get; set; }
    public string Type { get; set; }
    public string Category { get; set; }
    public string ColorCode { get; set; }
    public Dictionary<int, double> TrajectoryData { get; set; }
    public Gun Gun { get; set; }
    public Sight Sight { get; set; }
    public Ammunition Ammunition { get; set; }

    /// <summary>
    /// Returns the zeroing value for a distance: an exact key if present, otherwise linear
    /// interpolation between neighbouring keys. Null or empty data gives 0.0, and a single entry is
    /// used for every distance.
    /// </summary>
    public double GetCorrectZeroingPointInM(int distanceInM)
    {
        if (TrajectoryData == null)
        {
            return 0.0;
        }
        
        if (TrajectoryData.ContainsKey(distanceInM))
        {
            return TrajectoryData[distanceInM];
        }

        // Durch Interpolation von X / Y bekommt man den Wert exakt dazwischen raus
        if (TrajectoryData.Any())
        {
            if (TrajectoryData.Count >= 2)
            {
                // sortierte Liste der Entfernungen in m
                var distances = new List<int>(TrajectoryData.Keys);
                // The keys are sorted because dictionary order is not guaranteed, and neighbour
                // lookup depends on ascending order.
                distances.Sort();
                // Merke dir die letzte Entfernung
                int lastDistance = distances.Last();
                // Beyond the largest known distance the last value is held, with no extrapolation.
                if (lastDistance < distanceInM)
                {
                    // korrigieren weit hinter letzem Wert nö - bisher ist nichts bekannt, wir halten am letzten bekannten Wert fest
                    return TrajectoryData[lastDistance];
                }

                // wir müssen interpolieren
                int biggerValue = distances.FirstOrDefault(x => x > distanceInM);
                // Der Index des größeren Wertes in der Liste
                int index = distances.IndexOf(biggerValue);
                // Below the smallest key the first value is used, so results never leave the range
                // of the table.
                if (index == 0)
                {
                    // Entfernung liegt vor dem ersten bekannten Wert => den ersten Wert benutzen
                    return TrajectoryData[biggerValue];
                }

                // For example, with 100 mapped to 2.0 and 200 mapped to 4.0, a distance of 150
                // gives 2.0 + 0.02 * 50 = 3.0.
                int prevDistance = distances[index - 1];

                double rise = TrajectoryData[biggerValue] - TrajectoryData[prevDistance];
                int run = biggerValue - prevDistance;
                double slope = rise / run;
                return TrajectoryData[prevDistance] + slope * (distanceInM - prevDistance);
            }
            else
            {
                // Es ist nur ein Wert verfügbar => den benutzen.
                return TrajectoryData.Values.First();
            }
        }

        // Es sind keine Werte verfügbar! 0 zurückgeben
        return 0.0;
    }
}
