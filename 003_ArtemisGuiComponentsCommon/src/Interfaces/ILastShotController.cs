/*
 * Provides the last shot, an event that delivers each new shot, and a separate event for clearing
 * it.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.LastShot;
using System;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface ILastShotController
    {
        // Events
        event EventHandler<LastShotPayload> LastShotReceived;

        event EventHandler ClearLastShot;

        //Propertys
        LastShotPayload LastShot { get; }
    }
}
