/*
 * Holds the configuration key strings for the language identifier and the time zone.
 */
using System;

namespace Olympus.ComponentLibrary.Common.Definitions
{
    public static class OlympusConfigurationNameDefinitions
    {
        public const string LanguageIdentifier = "Olympus.Configuration.LanguageIdentifier";
        public const string TimeZone = "Olympus.Configuration.TimeZone";
    }
}
