/*
 * Provides the current groups progress data and an event that carries the new data.
 */
using System;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IGroupsProgressController
    {
        // Events
        event EventHandler<GroupsProgressData> GroupsProgressChanged;

        // Properties
        GroupsProgressData CurrentGroupsProgress { get; }
    }
}
