using System;
using System.Collections.Generic;
using Hephaistos.Common.ResultData;
using Olympus.Common.Models.ViewModels;
using Olympus.Common.TypeDefinitions;

namespace Olympus.ComponentLibrary.Common.Models.SubEventResults;

/// <summary>
/// Represents the result data for a sub-event.
/// </summary>
public class SubEventResultData : HephaistosResultData
{
    /// <summary>
    /// Gets or sets the unique identifier of the sub-event.
    /// The ID of a sub-event is the ID of the associated sub-event-configuration.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Gets or sets the state of the sub-event.
    /// </summary>
    public SubEventState SubEventState { get; set; }

    /// <summary>
    /// Gets or sets the serial number of the sub-event.
    /// </summary>
    public int Serial { get; set; }

    /// <summary>
    /// Gets or sets the list of the used artifact types of the sub-event.
    /// </summary>
    public virtual List<string> UsedArtifactTypes { get; set; } = new List<string>();

    /// <summary>
    /// Gets or sets the default artifact type of the sub-event.
    /// </summary>
    public virtual string DefaultArtifactType { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the name of the sub-event.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the subtitle of the sub-event.
    /// </summary>
    public string SubTitle { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the language identifier of the sub-event.
    /// </summary>
    public string LanguageIdentifier { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the location of the sub-event.
    /// </summary>
    public string Location { get; set; }

    /// <summary>
    /// Gets or sets the start time of the sub-event.
    /// </summary>
    public DateTimeOffset StartTime { get; set; }

    /// <summary>
    /// Gets or sets the time zone of the sub-event.
    /// </summary>
    public string TimeZone { get; set; } = "UTC";

    /// <summary>
    /// Gets or sets the number of relays of the sub-event.
    /// </summary>
    public int NumberOfRelays { get; set; } = 1;

    /// <summary>
    /// Gets or sets the current relay of the sub-event.
    /// </summary>
    public int CurrentRelay { get; set; } = 1;

    /// <summary>
    /// Retrieves the names of all supported artifact types as defined in the CompetitionEvent's ArtefactTypeConfiguration.
    /// </summary>
    /// <returns>List of possible artifact names as string.</returns>
    public virtual List<string> GetSupportedArtifactTypes()
    {
        // Every derived sub-event type must override this; the base class has no artifact types of
        // its own, so calling it here always throws.
        throw new NotImplementedException("GetSupportedArtifactTypes is not implemented in the base class.");
    }

    /// <summary>
    /// Generates a competition view data object for a specific artifact type. The model type and competition state are determined automatically.
    /// </summary>
    /// <param name="artifactType">One of the possible artifact types as defined in the ArtefactTypeConfiguration</param>
    /// <returns>CompetitionViewData as the prepared view-data.</returns>
    public virtual CompetitionViewData GetArtifact(string artifactType)
    {
        // Derived types map each name from GetSupportedArtifactTypes to a builder; the base class
        // always throws, whatever name is passed.
        throw new NotImplementedException($"GetArtifact '{artifactType}' is not implemented in the base class.");
    }

    /// <summary>
    /// Delivers a competition view data for the 'Sports Event Startlist'  packed in a view data artefact including model data
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public virtual CompetitionViewData GetStartListViewData()
    {
        // Always throws in the base class; a derived type that lists "StartList.Individual" as
        // supported needs to override it.
        throw new NotImplementedException("GetStartListViewData is not implemented in the base class.");
    }

    /// <summary>
    /// Delivers a competition view data for the 'Sports Event Result List'  packed in a view data artefact including model data
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public virtual CompetitionViewData GetRankListViewData()
    {
        // Always throws in the base class; only derived types know which rank list model to
        // serialize.
        throw new NotImplementedException("GetRankListViewData is not implemented in the base class.");
    }

    /// <summary>
    /// Delivers a competition view data for the 'Team Sports Event Result List'   packed in a view data artefact including model data
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public virtual CompetitionViewData GetTeamRankListViewData()
    {
        // Team rank lists exist only for some sub-event types, so the base class throws rather
        // than returning an empty artifact.
        throw new NotImplementedException("GetTeamRankListViewData is not implemented in the base class.");
    }
}
