using System;

namespace Olympus.ComponentLibrary.Common.Models;

/// <summary>
/// Represents a connection between a scoreboard group channel and a competition event.
/// </summary>
public class ScoreBoardGroupChannelConnection
{
    /// <summary>
    /// The ID of the group on the scoreboard that belongs to the competition event.
    /// </summary>
    public int ScoreBoardGroupId { get; set; }

    /// <summary>
    /// The ID of the competition event this scoreboard group belongs to.
    /// </summary>
    public Guid CompetitionEventId { get; set; } = Guid.Empty;

    /// <summary>
    /// The name of the competition event for that the information should be displayed.
    /// </summary>
    public string CompetitionEventName { get; set; } = string.Empty;

    /// <summary>
    /// The name of the artifact type that should be displayed on the scoreboard.
    /// </summary>
    public string ArtefactTypeName { get; set; } = string.Empty;
}
