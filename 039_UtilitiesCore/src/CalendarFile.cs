/*
 * Collects events in memory and serializes them to iCalendar (VCALENDAR) text returned as UTF-8
 * bytes; AddEvent only stores, and GetByteContent can be called any number of times.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace UtilitiesCore
{
    public class CalendarFile
    {
        List<CalendarItem> entries { get; set; }

        public CalendarFile()
        {
            entries = new List<CalendarItem>();
        }

        public void AddEvent(string description, DateTime start, DateTime end, int id)
        {
            entries.Add(new CalendarItem() { Id = id, Description = description, Start = start, End = end });
        }

        public byte[] GetByteContent()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("BEGIN:VCALENDAR");
            sb.AppendLine("VERSION:2.0");
            sb.AppendLine("PRODID:-//calendar-export.example//NONSGML Schuetzenkalender.iCal 1.0//EN");

            foreach (CalendarItem item in entries)
            {
                sb.AppendLine("BEGIN:VEVENT");
                sb.AppendLine("SUMMARY:" + item.Description);
                sb.AppendLine("DTEND:" + item.End.ToString("yyyyMMddTHHmmss"));
                // DTSTAMP uses the current local time at serialization, not the time the event was
                // added.
                sb.AppendLine("DTSTAMP:" + DateTime.Now.ToString("yyyyMMddTHHmmss"));
                // Times carry no Z suffix or TZID, so under iCalendar rules they are floating
                // local times.
                sb.AppendLine("DTSTART:" + item.Start.ToString("yyyyMMddTHHmmss"));
                sb.AppendLine("SEQUENCE:0");
                // The UID is a fixed prefix plus the id padded to at least five digits, so events
                // sharing an id get the same UID.
                sb.AppendLine("UID:1de6f046-0a24-45b9-abca-dd3e68b" + item.Id.ToString("00000"));
                sb.AppendLine("END:VEVENT");
            }

            sb.AppendLine("END:VCALENDAR");

            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }

    public class CalendarItem
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    
}
