/*
 * Turns a list of dates into a short text grouped by year and month: e.g. days 3 and 4 of May plus
 * day 1 of June in one year become "3. 4. ", May's abbreviation, "/ 1. ", June's abbreviation,
 * then the year.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UtilitiesCore
{
    public static class DateProcessor
    {
        public static string AggregateDates(List<DateTime> list, string language)
        {
            // Times are dropped via Date and duplicates removed, so two events on the same day
            // print one day number.
            List<DateTime> distinctList = new List<DateTime>();
            foreach (DateTime event_d in list)
            {
                if (!distinctList.Contains(event_d.Date))
                {
                    distinctList.Add(event_d.Date);
                }
            }

            distinctList.Sort();

            // The language code is combined with -CH, e.g. de becomes de-CH; month abbreviations
            // come from that culture.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(language + "-CH");
            StringBuilder sb = new StringBuilder();

            // Since the list is sorted and GroupBy keeps first-appearance order, years, months and
            // days come out ascending. "/ " separates months within a year and also years, and
            // each year number follows its last month; an empty list gives an empty string.
            var yearGroup = distinctList.GroupBy(c => c.Year).ToList();
            for(int j = 0; j < yearGroup.Count; j++)
            {
                if(j > 0)
                {
                    sb.Append("/ ");
                }

                // Subfilter für gleiches Jahr
                int year = yearGroup[j].Key;
                var monthGroup = distinctList.Where(d => d.Year == year).GroupBy(c => c.Month).ToList();
                for(int k = 0; k < monthGroup.Count; k++)
                {
                    if(k > 0)
                    {
                        sb.Append("/ ");
                    }
                    // Subfilter für gleichen Monat
                    int month = monthGroup[k].Key;
                    var dayGroup = distinctList.Where(d => d.Year == year && d.Month == month).GroupBy(c => c.Day).ToList();
                    for(int l = 0; l < dayGroup.Count; l++)
                    {
                        int day = dayGroup[l].Key;
                        sb.AppendFormat("{0}. ", day);
                    }
                    string monthName = ci.DateTimeFormat.AbbreviatedMonthNames[month-1];
                    sb.AppendFormat("{0} ", monthName);
                }
                sb.AppendFormat("{0} ", year);
            }

            return sb.ToString();
        }
    }
}
