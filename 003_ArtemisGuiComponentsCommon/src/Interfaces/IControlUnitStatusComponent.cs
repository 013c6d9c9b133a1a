/*
 * Accepts a new control unit status as a ControlUnitStatusEnum value.
 */
using Artemis.Common.TypeDefinitions;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface IControlUnitStatusComponent
    {
        // Methods
        void SetControlUnitStatus(ControlUnitStatusEnum status);
    }
}
