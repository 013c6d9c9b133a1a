/*
 * Provides the current live-control button setup, signals when the setup changes, and executes a
 * button by its index.
 */
using System;
using Artemis.GuiComponents.Common.DataModels.Payload.ExerciseLiveControl;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IExerciseLiveControlController
    {
        // Events
        event EventHandler ButtonSetupChanged;

        // Properties
        ButtonSetupPayload CurrentButtonSetup { get; }

        // Methods
        void ExecuteButton(int index);
    }
}
