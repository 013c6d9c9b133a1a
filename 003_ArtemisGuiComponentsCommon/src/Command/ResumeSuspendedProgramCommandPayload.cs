/*
 * Names the stored result to resume; it is Guid.Empty until set.
 */
using System;

namespace Artemis.GuiComponents.Common.Command
{
    public class ResumeSuspendedProgramCommandPayload
    {
        public Guid ResultId { get; set; } = Guid.Empty;
    }
}
