/*
 * Raises exercise result payloads to subscribers whenever exercise data changes.
 */
using Olympus.ComponentLibrary.Common.Models.CompetitionEventLiveConnection;
using Olympus.ComponentLibrary.Common.Models.EventPayloads;
using System;

namespace Olympus.ComponentLibrary.Common.Interfaces
{
    public interface IEventExercisesConnection
    {
        event EventHandler<ExerciseResultPayload> ExerciseDataChanged;
    }
}
