/*
 * Orders dates by year only: years within twenty years of BaseYear come first, newest first, then
 * all older years, oldest first. The constructor always replaces the DateTime.Now default of
 * BaseYear.
 */
using System;
using System.Collections.Generic;

namespace UtilitiesCore
{
    /// <summary>
    /// Nachwuchs bis zum 20. Lebensjahr (20 Jahre)
    /// 
    /// Jahrgang = Jahr
    /// 
    /// </summary>
    public class JahrgangComparer : IComparer<DateTime>
    {
        int BaseYear = DateTime.Now.Year;

        public JahrgangComparer(int baseYear)
        {
            BaseYear = baseYear;
        }

        public int Compare(DateTime x, DateTime y)
        {
            int xYear = x.Year;
            int yYear = y.Year;

            // With BaseYear 2024 the cut is 2004: 2010 sorts before 2008, both sort before 1990,
            // and 1990 sorts before 1995.
            int previousYearBase = BaseYear - 20;

            if ((xYear >= previousYearBase) && (yYear < previousYearBase))
                return -1;

            if ((xYear < previousYearBase) && (yYear >= previousYearBase))
                return 1;

            if ((xYear >= previousYearBase) && (yYear >= previousYearBase))
            {
                if (xYear < yYear)
                    return 1;

                if (xYear > yYear)
                    return -1;

                return 0;
            }

            if (xYear > yYear)
                return 1;

            if (xYear < yYear)
                return -1;

            return 0;
        }
    }
}
