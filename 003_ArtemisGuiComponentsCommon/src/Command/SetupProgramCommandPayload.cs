/*
 * Program setup data: definition and exercise-assignment ids, both Guid.Empty by default, plus a
 * suspendable flag that defaults to false.
 */
using System;

namespace Artemis.GuiComponents.Common.Command
{
    public class SetupProgramCommandPayload
    {
        public Guid DefinitionId { get; set; } = Guid.Empty;

        public bool Suspendable { get; set; } = false;

        public Guid ExerciseAssignmentId { get; set; } = Guid.Empty;
    }
}
