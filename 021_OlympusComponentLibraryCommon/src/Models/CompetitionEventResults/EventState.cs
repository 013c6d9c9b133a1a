/*
 * The five states an event reports through ICompetitionEvent.State.
 */
namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventResults
{
    public enum EventState { InConfiguration, ReadyForSubEventStart, SubEventRunning, InBetweenSubEvent, Finished }
}
