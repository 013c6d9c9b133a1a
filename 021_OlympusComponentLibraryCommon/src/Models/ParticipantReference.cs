using System;

namespace Olympus.ComponentLibrary.Common.Models;

/// <summary>
/// Represents a reference to a participant in a competition.
/// </summary>
public class ParticipantReference
{
    /// <summary>
    /// Gets or sets the assignment ID of the competition.
    /// AssignmentId links to the AssignmentId of an Participant.
    /// </summary>
    public Guid AssignmentId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the participant is part of a team result.
    /// </summary>
    public bool IsPartOfTeamResult { get; set; } = true;
}
