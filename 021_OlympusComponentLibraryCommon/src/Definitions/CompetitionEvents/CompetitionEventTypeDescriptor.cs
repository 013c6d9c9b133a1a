/*
 * Lists the competition event types that can be picked, each with a name key, a description key
 * and a fully qualified class name string.
 */
using System.Collections.Generic;

namespace Olympus.ComponentLibrary.Common.Definitions.CompetitionEvents
{
    public static class CompetitionEventTypeDescriptors
    {
        /// <summary>
        /// Expression-bodied, so every read builds a fresh list and fresh descriptors; changes a
        /// caller makes to the result never reach the next caller.
        /// </summary>
        public static List<CompetitionEventTypeDescriptor> AvailableTypes => new List<CompetitionEventTypeDescriptor>()
        {
            new CompetitionEventTypeDescriptor()
            {
                Name = "i18n.Competitions.CompetitionEvents.Types.LigaCompetition",
                Description = "i18n.Competitions.CompetitionEvents.Types.LigaCompetitionDescription",
                 ClassName = "Olympus.ComponentLibrary.Components.CompetitionEvents.LigaCompetitionEvent"
            },
            new CompetitionEventTypeDescriptor()
            {
                Name = "i18n.Competitions.CompetitionEvents.Types.RundenWettkampf",
                Description = "i18n.Competitions.CompetitionEvents.Types.RundenWettkampfDescription",
                ClassName = "Olympus.ComponentLibrary.Components.CompetitionEvents.RundenWettkampfCompetitionEvent"
            }
        };
    }

    /// <summary>
    /// Plain data holder; ClassName is stored only as text and is not resolved here.
    /// </summary>
    public class CompetitionEventTypeDescriptor
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ClassName { get; set; }
    }
}
