/*
 * Provides the current light-signal exercise state and an event that carries the new state data to
 * listeners.
 */
using System;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface ILightSignalExerciseStateController
    {
        // Events
        event EventHandler<LightSignalExerciseStateData> LightSignalExerciseStateDataChanged;

        // Properties
        LightSignalExerciseStateData CurrentLightSignalExerciseState { get; }
    }
}
