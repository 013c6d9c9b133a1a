/*
 * Pairs lane numbers with distance texts; the constructor creates both lists, so a new instance
 * starts with no null lists.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models
{
    public class LanesDistances
    {
        public LanesDistances()
        {
            Lanes = new List<int>();
            Distances = new List<string>();
        }

        public List<int> Lanes { get; set; }

        public List<string> Distances { get; set; }
    }
}
