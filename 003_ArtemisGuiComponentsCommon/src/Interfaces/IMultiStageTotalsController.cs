/*
 * Provides the current multi-stage totals and an event that carries the new totals data to
 * listeners.
 */
using System;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IMultiStageTotalsController
    {
        // Events
        event EventHandler<MultiStageTotalsData> MultiStageTotalsChanged;

        // Properties
        MultiStageTotalsData CurrentMultiStageTotals { get; }
    }
}
