using System;
using System.Collections.Generic;

namespace Olympus.ComponentLibrary.Common.Models;

/// <summary>
/// Represents an overview model for a competition event.
/// </summary>
public class CompetitionEventOverviewModel
{
    /// <summary>
    /// Gets or sets the unique identifier of the competition event.
    /// Id links to the id of the CompetitionEvent.
    /// </summary>
    public Guid CompetitionEventId { get; set; }

    /// <summary>
    /// Gets or sets the currently acquired state of the full competition event.
    /// State links to CompetitionEventState Enum.
    /// </summary>
    public string CurrentCompetitionEventState { get; set; }

    /// <summary>
    /// Gets or sets the currently acquired state of the active subevent.
    /// State links to SubEventState Enum.
    /// </summary>
    public string CurrentSubEventState { get; set; }

    /// <summary>
    /// Gets or sets the currently active subevent in the competition event.
    /// </summary>
    public string CurrentlyActiveSubEventName { get; set; }

    /// <summary>
    /// Gets or sets the currently active subevent id in the competition event.
    /// </summary>
    public Guid CurrentlyActiveSubEventId { get; set; }

    /// <summary>
    /// Gets or sets the available artifact types for the competition event.
    /// </summary>
    public List<ArtefactTypeModel> AvailableArtifactTypes { get; set; }
}
