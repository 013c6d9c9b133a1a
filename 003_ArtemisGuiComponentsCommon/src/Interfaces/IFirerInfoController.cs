/*
 * Provides the current firer info and an event that carries the new payload.
 */
using System;
using Artemis.GuiComponents.Common.DataModels.Payload.FirerInfo;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IFirerInfoController
    {
        // Events
        event EventHandler<FirerInfoPayload> FirerInfoChanged;

        // Properties
        FirerInfoPayload FirerInfo { get; }
    }
}
