/*
 * Shared header for the list views: title, subtitle, start time, location, language and time zone.
 * Each instance gets a fresh Guid id, StartTime starts at MinValue, and TimeZone defaults to UTC.
 */
using System;

namespace Olympus.Common.Models.ViewModels
{
    public class ListViewDataBase
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; } = string.Empty;

        public string SubTitle { get; set; } = string.Empty;

        public DateTimeOffset StartTime { get; set; } = DateTimeOffset.MinValue;

        public string Location { get; set; } = string.Empty;

        public string LanguageIdentifier { get; set; } = string.Empty;

        public string TimeZone { get; set; } = "UTC";
    }
}
