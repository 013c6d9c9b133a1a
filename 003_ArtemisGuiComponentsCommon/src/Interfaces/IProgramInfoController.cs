/*
 * Provides the current program info and an event that carries the new payload.
 */
using System;
using Artemis.GuiComponents.Common.DataModels.Payload.ProgramInfo;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IProgramInfoController
    {
        event EventHandler<ProgramInfoPayload> ProgramInfoChanged;

        // Propertys
        ProgramInfoPayload ProgramInfo { get; }
    }
}
