/*
 * Provides the current list of group totals and an event that passes the new list to listeners.
 */
using System;
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IGroupTotalsController
    {
        // Events
        event EventHandler<List<TotalDataDescriptor>> GroupTotalsChanged;

        // Properties
        List<TotalDataDescriptor> CurrentGroupTotals { get; }
    }
}
