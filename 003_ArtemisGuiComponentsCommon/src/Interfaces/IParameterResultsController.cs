/*
 * Provides the current parameter results and an event that carries the new results data to
 * listeners.
 */
using System;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IParameterResultsController
    {
        // Events
        event EventHandler<ParameterResultsData> ParameterResultsChanged;

        // Properties
        ParameterResultsData CurrentParameterResults { get; }
    }
}
